using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks one random whole row for clearing.
/// </summary>
public class ClearRowAttack : EnemyAttackBehavior
{
    internal bool emptyRowOK = true; //Configurable on whether or not an empty row is ok

    public override void SetupAttack()
    {
        //FUNCTIONALITY - Get random row
        int posn = Random.Range(0, boardBehavior.boardHeight);

        //FUNCTIONALITY - Get new non empty row if empty row not ok. Helper does this.
        if (!emptyRowOK)
        {
            bool found = false;
            do
            {
                // Rerolls until the row holds a block; never ends on an empty board.
                posn = Random.Range(0, boardBehavior.boardHeight);
                for (int i = 0; i < boardBehavior.boardWidth; i++)
                {
                    if (boardBehavior.mainBoard[i, posn] != null)
                    {
                        found = true;
                        break;
                    }
                }
            } while (!found);
        }

        //FUNCTIONALITY - Add blocks in row to a list
        for (int i = 0; i < boardBehavior.boardWidth; i++)
        {
            posnList.Add(new Vector2(i, posn));
        }

        //EFFECT - Add blocks to blocksInDangerList, and add particle effects to it
        StartCoroutine(AttachEnemyWarning());
    }
}
