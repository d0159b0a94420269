/*
 * A plain block: it adds limb behavior on start, and matching does nothing extra.
 */
using UnityEngine;
using System.Collections;

public class Regular : TopLevelBlock {
	
	protected override void Start () {
        base.Start();

        gameObject.AddComponent<LimbBehavior>();
    }

    public override IEnumerator OnMatch() {
        yield break;
    }
}
