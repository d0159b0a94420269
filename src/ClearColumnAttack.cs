using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks one random whole column for clearing.
/// </summary>
public class ClearColumnAttack : EnemyAttackBehavior
{
    /// <summary>
    /// When set to false, SetupAttack rerolls until the column holds a block and never ends on an
    /// empty board.
    /// </summary>
    internal bool emptyColumnOK = true; //Configurable on whether or not an empty column is ok

    public override void SetupAttack()
    {
        //FUNCTIONALITY - Get random column
        int posn = Random.Range(0, boardBehavior.boardWidth);

        //FUNCTIONALITY - Get new non empty column if empty column not ok. Helper does this.
        if (!emptyColumnOK)
        {
            bool found = false;
            do
            {
                posn = Random.Range(0, boardBehavior.boardWidth);
                for (int i = 0; i < boardBehavior.boardHeight; i++)
                {
                    if (boardBehavior.mainBoard[posn, i] != null)
                    {
                        found = true;
                        break;
                    }
                }
            } while (!found);
        }

        //FUNCTIONALITY - Add blocks in column to a list
        for (int i = 0; i < boardBehavior.boardHeight; i++)
        {
            posnList.Add(new Vector2(posn, i));
        }

        //EFFECT - Add blocks to blocksInDangerList, and add particle effects to it
        StartCoroutine(AttachEnemyWarning());
    }
}
