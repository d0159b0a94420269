/*
 * A powerup that, when matched, adds every block on the board that has its own color to the shared
 * clear list. Start applies its decal texture.
 */
using UnityEngine;
using System.Linq;
using System.Collections;

public class ClearAllOfOneColorPowerup : Powerup 
{
	
	// Use this for initialization
	protected void Start () 
	{
		base.Start ();	    
		AddDecal();


	}

	public override IEnumerator OnMatch ()
	{
		for (int x = 0; x < mainBoard.GetLength(0); x++) 
		{
			for (int y = 0; y < mainBoard.GetLength(1); y++) 
			{
				if(mainBoard[x,y]== null)
					continue;
				var bb = mainBoard[x,y].gameObject.GetComponent<TopLevelBlock>();
				if(bb.col == col)
				{
					// Duplicates are found by board position, which counts on boardPosn matching
					// the array indexes.
					var contains = BoardBehavior.addToClearMatchList.Any(i => i.boardPosn.Equals(new Vector2(x,y)));
					
					if(!contains)
						BoardBehavior.addToClearMatchList.Add(bb);
				}
			}
		}
		yield break;
	}
	
	private void AddDecal()
	{
		gameObject.GetComponent<Renderer>().material.SetTexture("_DecalTex", _artHolder.clearColorDecal);
	}
}
