/*
 * Clearing attack that marks a random square of squareSize cells per side, three unless set
 * beforehand, lying fully inside the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearRandomSquare : EnemyAttackBehavior
{
    internal int squareSize;

    protected override void Start()
    {
        base.Start();
        if (squareSize == 0)
        {
            squareSize = 3;
        }
    }

    public override void SetupAttack()
    {
        // The start ranges from 0 to width minus squareSize, so the square fits; width 6 with size
        // 3 gives X 0 to 3, covering up to column 5.
        int initialPointX = Random.Range(0, (1 + boardBehavior.boardWidth - squareSize));   //Bottom left square is random for one
        int initialPointY = Random.Range(0, (1 + boardBehavior.boardHeight - squareSize));

        for (int i = initialPointX; i < initialPointX + squareSize; i++)
        {
            for (int j = initialPointY; j < initialPointY + squareSize; j++)
            {
                posnList.Add(new Vector2(i, j));
            }
        }

        StartCoroutine(AttachEnemyWarning());
    }
}
