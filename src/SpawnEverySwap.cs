/*
 * Waits for the base checks and for matches, logic and gravity to settle, then walks the columns
 * left to right, adding one random-coloured block 0.05 s apart where the top row is empty,
 * possibly one as a powerup. The remaining budget goes back into blockClearedCount before the limb
 * bar is animated and downward and sideward gravity are queued.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Adds at most one block per column, at the top row, for each column whose top cell is empty,
/// while the spawnCount budget lasts: the blocks cleared and not yet refilled.
/// </summary>
public class SpawnEverySwap : SpawnBlockAbstract
{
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

        int count = 3000;
        // count only drives the log after 3000 frames; the wait goes on.
        while (GameLogicEvent.isClearingMatches || GameLogicEvent.isDoingGameLogic || GravityEvent.isGravityOn)
        {
            count--;
            if (count < 0)
                Debug.Log("isClearingMatches || isDoingGameLogic is stuck");
            yield return null;
        }

        int height = _boardBehavior.boardHeight;
        bool[] shouldSpawnArray = new bool[_boardBehavior.boardWidth];

        blocksSpawnedTotal = 0;

        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            // boardHeight - 1 is the top row; new blocks go at row boardHeight, one above it.
            if (_boardBehavior.mainBoard[i, height - 1] == null)
            {
                shouldSpawnArray[i] = true;
                blocksSpawnedTotal++;
            }
            else
                shouldSpawnArray[i] = false;
        }

        spawnCount = blockClearedCount;
        oldBlockClearedCount = spawnCount;

        int powerupBlock = -1;
        // The index counts candidate columns, not spawned blocks: with 4 open columns, a budget of
        // 2 and a pick of 3, no powerup appears.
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
            if (!shouldSpawnArray[i])
                continue;

            if (spawnCount < 1)
                continue;

            spawnCount--;
            if (spawnCount < 0)
                spawnCount = 0;

            StaticVariables.BlockColor color = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
            while (color == StaticVariables.BlockColor.Any || color == StaticVariables.BlockColor.Dead)
            {
                color = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
            }

            if (blockNumber == powerupBlock)
                Powerup.CreateNewPowerup(i, height, color);
            else
            {
                GameObject newBlock = _boardBehavior.CreateNewBlock(i, height, color);
            }

            blockNumber++;

            yield return new WaitForSeconds(0.05f);
        }

        // E.g. 5 cleared with 3 open columns leaves 2.
        blockClearedCount = spawnCount;
        StartLimbBarRoutine();
        SpawnBlockAbstract.isSpawning = false;
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
    }
}
