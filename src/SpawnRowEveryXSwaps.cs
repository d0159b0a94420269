using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns a top row once every spawnEveryXSwaps swaps, up to the static spawnsAvailable limit
/// shared by all instances and set again when a level starts.
/// </summary>
public class SpawnRowEveryXSwaps : SpawnBlockAbstract
{
    private int counter;
    private static int spawnsAvailable = 10;
    internal int spawnEveryXSwaps = 2;

    private void Start()
    {
        base.Start();
        counter = spawnEveryXSwaps;
        spawnsAvailable = 10;

        limitedNumBlocks = true;

        if (counter == 0)
        {
            Debug.Log("Careful: SpawnRowEveryXSwaps counter started at 0");
        }

    }


    private void Update()
    {
    }


    public override IEnumerator SpawnBlockRoutine() //This's run every time a piece is swapped. Override abstract version.
    {
        // Runs once per swap; a counter that starts at 0 spawns on the first swap.
        counter--;
        Debug.Log("Counter decremented");
        Debug.Log(_boardBehavior);
        if (counter <= 0)
        {
            counter = spawnEveryXSwaps;


            spawnsAvailable--;
            // Stays at -1 once the limit is used up, so no further rows spawn until the next level.
            if (spawnsAvailable < 0)
            {
                spawnsAvailable = -1;
                yield break;
            }

            while (GameLogicEvent.isClearingMatches || GameLogicEvent.isDoingGameLogic)
            {
                yield return null;
            }


            Debug.Log("SpawnRowEveryXSwaps being run");

            int height = _boardBehavior.boardHeight;
            bool[] shouldSpawnArray = new bool[_boardBehavior.boardWidth];

            for (int i = 0; i < _boardBehavior.boardWidth; i++)
            {
                if (_boardBehavior.mainBoard[i, height - 1] == null)
                    shouldSpawnArray[i] = true;
                else
                    shouldSpawnArray[i] = false;
            }


            for (int i = 0; i < _boardBehavior.boardWidth; i++)
            {
                if (!shouldSpawnArray[i])
                    continue;

                StaticVariables.BlockColor color = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                // Only Any is rejected here, so Dead blocks can spawn, unlike in the other
                // spawners.
                while (color == StaticVariables.BlockColor.Any)
                {
                    color = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                }

                _boardBehavior.CreateNewBlock(i, height, color);
                yield return new WaitForSeconds(0.1f);
            }

            GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        }
    }
}
