/*
 * Fills empty cells column by column, stops once the cleared-block budget is used, and carries any
 * leftover budget into blockClearedCount. The routine waits for the base checks and for match
 * clearing, then creates random-coloured blocks stacked from row boardHeight, possibly one as a
 * powerup. It then animates the limb bar to the leftover ratio and queues downward gravity only.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Refills empty cells after a swap, limited to the spawnCount budget: the blocks cleared and not
/// yet refilled.
/// </summary>
public class FillBoardEverySwap : SpawnBlockAbstract
{
    /// <summary>
    /// True from the end of the base wait until every block of this run is created.
    /// </summary>
    public bool isSpawningNewBlocks = false;

    private int spawnCount;

    private void Start()
    {
        base.Start();
        limitedNumBlocks = true;
    }


    private void Update()
    {
        base.Update();
    }


    public override IEnumerator SpawnBlockRoutine()
    {
        yield return StartCoroutine(base.SpawnBlockRoutine());

        isSpawningNewBlocks = true;

        // Frame counter for the wait: after about 2000 frames it logs each frame but keeps
        // waiting.
        int count = 2000;
        while (GameLogicEvent.isClearingMatches || GameLogicEvent.isDoingGameLogic)
        {
            if (count < 0)
            {
                Debug.Log("FillBoardEverySwap timed out");
            }
            count--;
            yield return null;
        }

        int[] buildArray = new int[_boardBehavior.boardWidth];

        for (int i = 0; i < buildArray.Length; i++)
            buildArray[i] = 0;

        blocksSpawnedTotal = 0;
        spawnCount = blockClearedCount;

        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                if (_boardBehavior.mainBoard[i, j] == null)
                {
                    // break leaves only the row loop, but every later column also hits it at its
                    // first empty cell, so the scan adds nothing more. With a budget of 3, a
                    // column with 2 empty cells and then one with 4 gives buildArray = {2, 1}.
                    if (spawnCount < 1)
                        break;

                    blocksSpawnedTotal++;

                    spawnCount--;
                    buildArray[i]++;
                }
            }
        }

        // Leftover budget, e.g. 5 cleared and 3 empty cells leave 2.
        oldBlockClearedCount = spawnCount;
        blockClearedCount = spawnCount;

        int powerupBlock = -1;
        if (Powerup.PowerupExistsInList())
            powerupBlock = Random.Range(0, blocksSpawnedTotal);

        int blockNumber = 0;
        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                int height = j + _boardBehavior.boardHeight;

                if (buildArray[i] > 0)
                {
                    if (spawnCount < 0)
                        spawnCount = 0;

                    StaticVariables.BlockColor randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    while (randomColor == StaticVariables.BlockColor.Any || randomColor == StaticVariables.BlockColor.Dead)
                    {
                        randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    }

                    GameObject newBlock;
                    if (blockNumber == powerupBlock)
                        newBlock = Powerup.CreateNewPowerup(i, height, randomColor);
                    else
                        newBlock = _boardBehavior.CreateNewBlock(i, height, randomColor);

                    blockNumber++;
                    buildArray[i]--;
                }
            }
        }

        isSpawningNewBlocks = false;
        isSpawning = false;
        StartLimbBarRoutine();
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
    }
}
