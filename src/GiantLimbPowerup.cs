/*
 * A powerup that, when matched, adds every block with the same limb type to the shared clear list.
 * It skips positions already listed. Start applies its decal and caches this block's LimbBehavior.
 */
using UnityEngine;
using System.Linq;
using System.Collections;

public class GiantLimbPowerup : Powerup
{
	LimbBehavior limbBehavior;

	// Use this for initialization
	protected void Start ()
	{
		base.Start ();	    
		AddDecal();
		limbBehavior = gameObject.GetComponent<LimbBehavior>();
	}

	public override IEnumerator OnMatch ()
	{
		for (int x = 0; x < mainBoard.GetLength(0); x++) 
		{
			for (int y = 0; y < mainBoard.GetLength(1); y++) 
			{
				if(mainBoard[x,y]== null)
					continue;
				var lb = mainBoard[x,y].gameObject.GetComponent<LimbBehavior>();
				// This block has its own limb type, so it gets added too unless its position is
				// already listed.
				if(lb.limb == limbBehavior.limb)
				{
					var contains = BoardBehavior.addToClearMatchList.Any(i => i.boardPosn.Equals(new Vector2(x,y)));
					
					if(!contains)
						BoardBehavior.addToClearMatchList.Add(mainBoard[x,y].gameObject.GetComponent<TopLevelBlock>());
				}
			}
		}
		yield break;
	}

	private void AddDecal()
	{
		gameObject.GetComponent<Renderer>().material.SetTexture("_DecalTex", _artHolder.giantLimbDecal);
	}
}
