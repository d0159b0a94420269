using UnityEngine;

/// <summary>
/// Marks a zigzag two cells thick spanning the board, alternating between one line and the next.
/// </summary>
public class ClearSawTooth : EnemyAttackBehavior
{
    internal bool emptyRowOK = true; //Configurable on whether or not an empty row is ok

    public override void SetupAttack()
    {
        //FUNCTIONALITY - Check whether or not this sawtooth should be horizontal or vertical

        bool horizontal = Random.Range(0, 2) == 0 ? true : false;

        int initialPosnX = -1;
        int initialPosnY = -1;
        if (horizontal)
        {
            initialPosnX = 0;
            // The upper bound is height - 1 so the line above, initialPosnY + 1, stays on the
            // board. Example: height 8 gives a start row of 0 to 6.
            initialPosnY = Random.Range(0, boardBehavior.boardHeight - 1);
        }
        else
        {
            initialPosnX = Random.Range(0, boardBehavior.boardWidth - 1);
            initialPosnY = 0;
        }

        posnList.Add(new Vector2(initialPosnX, initialPosnY));

        int max = horizontal ? boardBehavior.boardWidth : boardBehavior.boardHeight;
        for (int i = 1; i < max; i++)
        {
            int posnToAddX = -1;
            int posnToAddY = -1;
            if (horizontal)
            {
                posnToAddX = i;
                // Even steps stay on the start row and odd steps use the row above. Example: a
                // start row of 3 gives rows 3,4,3,4...
                posnToAddY = (i % 2 == 0) ? initialPosnY : initialPosnY + 1;
            }
            else
            {
                posnToAddX = (i % 2 == 0) ? initialPosnX : initialPosnX + 1;
                posnToAddY = i;
            }
            posnList.Add(new Vector2(posnToAddX, posnToAddY));
        }

        //EFFECT - Add blocks to blocksInDangerList, and add particle effects to it
        StartCoroutine(AttachEnemyWarning());
    }
}
