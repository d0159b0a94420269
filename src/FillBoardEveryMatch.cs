/*
 * Refills every empty board cell each time a SpawnEvent is taken from matchSpawnQueue. Update runs
 * the base bookkeeping first, which queues that event once the cleared count reaches its goal,
 * then takes at most one event per frame and starts SpawnBlockRoutine. The routine waits on the
 * base checks and on match clearing, counts the empty cells in each column, and creates that many
 * random-coloured blocks stacked from row boardHeight, possibly one as a powerup. It then
 * re-animates the limb bar and queues downward and sideward gravity, with the static isSpawning
 * flag keeping a second run from overlapping.
 */
using System.Collections;
using UnityEngine;

public class FillBoardEveryMatch : SpawnBlockAbstract
{
    /// <summary>
    /// Number of spawn events taken from the queue since this component started.
    /// </summary>
    internal int count;
    protected override void Start()
    {
        base.Start();
        blockClearedCount = 0;
        oldBlockClearedCount = 0;
        limitedNumBlocks = false;
    }


    private void Update()
    {
        base.Update();

        if (GlobalQueue.Dequeue(GlobalQueue.matchSpawnQueue) != null)
        {
            count++;
            StartCoroutine(SpawnBlockRoutine());
        }
    }


    public override IEnumerator SpawnBlockRoutine()
    {
        yield return StartCoroutine(base.SpawnBlockRoutine());

        // isSpawning is static, so a run in progress in any spawner that set it makes this one
        // return.
        if (isSpawning)
        {
            yield break;
        }

        isSpawning = true;

        while (GameLogicEvent.isClearingMatches || GameLogicEvent.isDoingGameLogic)
        {
            yield return null;
        }

        blocksSpawnedTotal = 0;

        int[] buildArray = new int[_boardBehavior.boardWidth];
        for (int i = 0; i < buildArray.Length; i++)
        {
            buildArray[i] = 0;
        }

        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                if (_boardBehavior.mainBoard[i, j] == null)
                {
                    buildArray[i]++;
                    blocksSpawnedTotal++;
                }
            }
        }

        // Random.Range with ints excludes the upper bound, so any spawned block can be picked.
        int powerupBlock = -1;
        if (Powerup.PowerupExistsInList())
        {
            if (blocksSpawnedTotal == 0)
                powerupBlock = 0;
            else
                powerupBlock = Random.Range(0, blocksSpawnedTotal);
        }

        int blockNumber = 0;
        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                // Rows start at boardHeight, so a column with 3 empty cells gets blocks at
                // boardHeight, boardHeight + 1 and boardHeight + 2, since buildArray[i] drops by
                // one per row until it reaches zero.
                int height = j + _boardBehavior.boardHeight;

                if (buildArray[i] > 0)
                {
                    // Draws again until the colour is neither Any nor Dead.
                    StaticVariables.BlockColor randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    while (randomColor == StaticVariables.BlockColor.Any || randomColor == StaticVariables.BlockColor.Dead)
                    {
                        randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    }

                    if (blockNumber == powerupBlock)
                        Powerup.CreateNewPowerup(i, height, randomColor);
                    else
                    {
                        GameObject newBlock = _boardBehavior.CreateNewBlock(i, height, randomColor);
                    }

                    blockNumber++;
                    buildArray[i]--;
                }
            }
        }

        isSpawning = false;

        oldBlockClearedCount = numBlocksClearedNeeded;
        // Adding zero leaves the count as it is and animates the bar to blockClearedCount /
        // numBlocksClearedNeeded, e.g. 6 of 30 gives 0.2.
        AddToMatchCount(0);
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);

    }
}
