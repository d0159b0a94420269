/*
 * Fills every empty cell at once with random-coloured blocks stacked from row boardHeight, with no
 * powerups and no budget, then queues downward and sideward gravity. Start sets a goal of 1000
 * cleared blocks. Update does not call base.Update, so the play time, the goal check and the bar
 * check do not run here; it only takes events from matchSpawnQueue and starts SpawnBlockRoutine.
 * SpawnRow does the same fill after gravity settles and holds isDoingGameLogic while it works.
 */
using System.Collections;
using UnityEngine;

public class SpawnNone : SpawnBlockAbstract
{
    protected override void Start()
    {
        base.Start();
        blockClearedCount = 0;
        oldBlockClearedCount = 0;
        // The goal used by the base-class ratios, e.g. 50 cleared gives a bar ratio of 0.05.
        numBlocksClearedNeeded = 1000;
        Debug.Log(numBlocksClearedNeeded + "set");
        limitedNumBlocks = true;
        Debug.Log("LIM NUM BLOCKS =" + limitedNumBlocks);
    }


    private void Update()
    {
        if (GlobalQueue.Dequeue(GlobalQueue.matchSpawnQueue) != null)
        {
            StartCoroutine(SpawnBlockRoutine());
        }
    }


    public IEnumerator SpawnRow()
    {
        // Calling Start again resets the counters and the shared isSpawning flag, finds the board,
        // and starts a bar animation to zero.
        Start();

        while (GravityEvent.isGravityOn)
        {
            yield return null;
        }

        // Held true during the fill, so routines that wait on this flag stay paused.
        GameLogicEvent.isDoingGameLogic = true;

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
                }
            }
        }

       
        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                // Rows start at boardHeight: a column with 2 empty cells gets blocks at
                // boardHeight and boardHeight + 1.
                int height = j + _boardBehavior.boardHeight;

                if (buildArray[i] > 0)
                {
                    StaticVariables.BlockColor randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    while (randomColor == StaticVariables.BlockColor.Any || randomColor == StaticVariables.BlockColor.Dead)
                    {
                        randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    }

                    GameObject newBlock = _boardBehavior.CreateNewBlock(i, height, randomColor);
                    buildArray[i]--;
                }
            }
        }

        GameLogicEvent.isDoingGameLogic = false;
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
    }

    public override IEnumerator SpawnBlockRoutine()
    {
        // Runs only while the shared isSpawning flag is false; it sets the flag and leaves it set,
        // so later calls return at once until something such as Start clears it.
        if (isSpawning)
        {
            Debug.Log("broke off spawnblockroutine!");
            yield break;
        }

        isSpawning = true;

        Debug.Log("Fill board ran");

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
                }
            }
        }

        for (int i = 0; i < _boardBehavior.boardWidth; i++)
        {
            for (int j = 0; j < _boardBehavior.boardHeight; j++)
            {
                int height = j + _boardBehavior.boardHeight;

                if (buildArray[i] > 0)
                {
                    StaticVariables.BlockColor randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    while (randomColor == StaticVariables.BlockColor.Any || randomColor == StaticVariables.BlockColor.Dead)
                    {
                        randomColor = Algorithms.RandomEnumValue<StaticVariables.BlockColor>();
                    }

                    GameObject newBlock = _boardBehavior.CreateNewBlock(i, height, randomColor);
                    buildArray[i]--;
                }
            }
        }
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
        // There is no yield before this, so the whole fill happens within the frame the coroutine
        // starts.
        yield break;
    }
}
