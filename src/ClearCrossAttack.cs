using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks one column and one row; the cell they share is added once.
/// </summary>
public class ClearCrossAttack : EnemyAttackBehavior
{
    internal bool emptyColumnOK = true; //Configurable on whether or not an empty column is ok
    internal bool emptyRowOK = true; //Configurable on whether or not an empty row is ok	

    public override void SetupAttack()
    {
        //FUNCTIONALITY - Get random column
        int colPosn = Random.Range(0, boardBehavior.boardWidth);

        //FUNCTIONALITY - Get new non empty column if empty column not ok. Helper does this.
        if (!emptyColumnOK)
        {
            // Rerolls until a non-empty column is found; never ends on an empty board.
            bool found = false;
            do
            {
                colPosn = Random.Range(0, boardBehavior.boardWidth);
                for (int i = 0; i < boardBehavior.boardHeight; i++)
                {
                    if (boardBehavior.mainBoard[colPosn, i] != null)
                    {
                        found = true;
                        break;
                    }
                }
            } while (!found);
        }

        //FUNCTIONALITY - Get random row
        int rowPosn = Random.Range(0, boardBehavior.boardHeight);

        //FUNCTIONALITY - Get new non empty row if empty row not ok. Helper does this.
        if (!emptyRowOK)
        {
            // Rerolls until the row holds a block; never ends on an empty board.
            bool found = false;
            do
            {
                rowPosn = Random.Range(0, boardBehavior.boardHeight);
                for (int i = 0; i < boardBehavior.boardWidth; i++)
                {
                    if (boardBehavior.mainBoard[i, rowPosn] != null)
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
            posnList.Add(new Vector2(colPosn, i));
        }

        //FUNCTIONALITY - Add blocks in row to a list
        for (int i = 0; i < boardBehavior.boardWidth; i++)
        {
            // Skips the crossing cell, which the column loop already added.
            if (i == colPosn)
            {
                continue;
            }
            posnList.Add(new Vector2(i, rowPosn));
        }

        StartCoroutine(AttachEnemyWarning());
    }
}
