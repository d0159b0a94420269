/*
 * On each SpawnEvent taken from matchSpawnQueue, adds one random-coloured block at row boardHeight
 * for every column whose top row is empty, 0.1 s apart, possibly one as a powerup, with no budget.
 * Update runs the base bookkeeping first, which queues that event when the goal is reached. After
 * spawning it re-animates the limb bar, clears the flags and queues downward and sideward gravity.
 */
using System.Collections;
using UnityEngine;

public class SpawnRowEveryMatch : SpawnBlockAbstract
{
    /// <summary>
    /// Spawn events taken from the queue since Start.
    /// </summary>
    internal int count;

    private bool isRunning = false;
    private void Start()
    {
        base.Start();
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
        // A run that finds isRunning set waits one frame and then continues.
        if (isRunning)
        {
            yield return null; // We're hopefully not doing this!
        }

        isRunning = true;
        Debug.Log("SpawnEverySwap Called");

        while (GameLogicEvent.isClearingMatches || GameLogicEvent.isDoingGameLogic)
        {
            yield return null;
        }

        // Holding this flag pauses any routine waiting on it, including another run of this one at
        // the loop above, until it is cleared below.
        GameLogicEvent.isDoingGameLogic = true;

        Debug.Log("SpawnEverSwap being run");

        int height = _boardBehavior.boardHeight;
        bool[] shouldSpawnArray = new bool[_boardBehavior.boardWidth];

        blocksSpawnedTotal = 0;

        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            if (_boardBehavior.mainBoard[i, height - 1] == null)
            {
                shouldSpawnArray[i] = true;
                blocksSpawnedTotal++;
            }
            else
                shouldSpawnArray[i] = false;
        }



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
            if (!shouldSpawnArray[i])
                continue;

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

            yield return new WaitForSeconds(0.1f);

        }
        oldBlockClearedCount = numBlocksClearedNeeded;


        // Adding zero keeps the count and animates the bar to its current ratio.
        AddToMatchCount(0);

        GameLogicEvent.isDoingGameLogic = false;
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
        isRunning = false;
        // isSpawning is static, so this clears it for every spawner.
        SpawnBlockAbstract.isSpawning = false;

    }
}
