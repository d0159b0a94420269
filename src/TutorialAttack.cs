/*
 * Tutorial attack that clears a random 2x2 square and records one of its cells in blockPointPosn.
 */
using System;
using UnityEngine;


	public class TutorialAttack : EnemyAttackBehavior
	{
		public TutorialAttack ()
		{
		}
		
		internal static Vector2 blockPointPosn = new Vector2(-1, -1);
		
		public override void SetupAttack ()
		{
			int initialPointX = UnityEngine.Random.Range(1, 4);   //Bottom left square is random for one
			int initialPointY = UnityEngine.Random.Range(2, 4);
			
			// Right cell of the bottom row: a start of X 2, Y 3 gives cells (2,3) to (3,4) and the
			// point (3,3).
			blockPointPosn = new Vector2(initialPointX + 1, initialPointY);
			for (int i = initialPointX; i < initialPointX + 2; i++)
			{
				for (int j = initialPointY; j < initialPointY + 2; j++)
				{
					posnList.Add(new Vector2(i,j));
				}
			}
			StartCoroutine(AttachEnemyWarning());
		}	

				
		
	}
