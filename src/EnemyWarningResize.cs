using UnityEngine;

/// <summary>
/// Scales the warning prefab, and its particle size if it has a particle system, to the current
/// block scale.
/// </summary>
public class EnemyWarningResize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.localScale *= GamePlayGUIPlacement.blockScale;
		if (gameObject.GetComponent<ParticleSystem>() != null)
		{
			gameObject.GetComponent<ParticleSystem>().startSize *= GamePlayGUIPlacement.blockScale;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
