/*
 * Clearing attack that marks totalCleared distinct random cells, eight unless set beforehand, and
 * relies on the base DoAttack to destroy the blocks there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearRandomBlocks : EnemyAttackBehavior
{
    internal int totalCleared; //Total number of blocks Cleared
    private int count;
    private readonly float chance = 0.1f;

    protected override void Start()
    {
        base.Start();

        count = 0;
        // A value set before Start is kept; zero means use the default.
        if (totalCleared == 0)
        {
            totalCleared = 8;
        }
    }

    public override void SetupAttack()
    {
        while (count < totalCleared)
        {
            for (int i = 0; i < boardBehavior.boardWidth; i++)
            {
                for (int j = 0; j < boardBehavior.boardHeight; j++)
                {
                    float roll = Random.Range(0.0f, 1.0f);
                    if (roll <= chance && count < totalCleared && !posnList.Contains(new Vector2(i, j)))
                    {
                        count++;
                        posnList.Add(new Vector2(i, j));
                    }
                }
            }
        }
        // count is a field, so it is reset for the next SetupAttack.
        count = 0;

        StartCoroutine(AttachEnemyWarning());
    }
}
