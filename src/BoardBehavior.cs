using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static StaticVariables;

// BoardLogic controls the logic of the pieces, making sure that they move correctly, and the little guy moves accordingly.
public partial class BoardBehavior : MonoBehaviour
{
    public Transform[,] mainBoard;

    //new variables
    internal bool isSpawningNewBlocks;
    internal bool isThrowingLimbs;
    internal bool isSwappingToBlankSpace;

    public static int numMatchesClearing;

    //references
    public static Algorithms algorithms;
    protected ArtHolder artHolder;
    internal BlockGravities blockGravity;
    internal SpawnBlockAbstract spawnBlockAbstract;
    internal BattleController battleController;
    protected EnemyBehavior enemyBehavior;
    protected GameObject lak;
    protected LakBehavior lakBehavior;

    /// <summary>
    /// Seconds a move to an empty cell is given to play before the grid is updated.
    /// </summary>
    public readonly float swapTimer = 0.3f;

    internal static List<TopLevelBlock> addToClearMatchList;

    internal bool doLoseCondition = true;

    // Awake is called when this gameobject is first instantiated
    protected virtual void Awake()
    {
        // The second half of the rows lies above the visible board and holds blocks waiting to
        // drop in. The generator and match scans only cover y < boardHeight, while the lose check
        // counts every row.
        mainBoard = new Transform[boardWidth, boardHeight * 2]; // * 2 to leave room for spawning
    }

    // Start is called before the first frame update
    protected virtual void Start()
    {
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Initializes refs and start gameboard loop
    /// </summary>
    /// <returns></returns>
    IEnumerator StartGame()
    {
        InitRefs();
        GenerateBoard();

        // These lists are static and shared by every board instance. The combo list is emptied on
        // each start so earlier rounds leave nothing behind.
        if (addToClearMatchList == null)
            addToClearMatchList = new List<TopLevelBlock>();

        if (matchesListForCombos == null)
            matchesListForCombos = new List<TopLevelBlock>();
        else
            matchesListForCombos.Clear();

        // The lose loop starts only after the board exists, because it reads mainBoard.
        StartCoroutine(CheckForLoseLoop());
        yield return new WaitForSeconds(0.2f);
        while (GameInfoWindow.GetIsDown())
            yield return null;
    }

    #region Helper Methods
    /// <summary>
    /// Initializes reference to other components
    /// </summary>
    protected void InitRefs()
    {
        algorithms = gameObject.GetComponent<Algorithms>();
        blockGravity = gameObject.GetComponent<BlockGravities>();
        battleController = gameObject.GetComponent<BattleController>();
        artHolder = gameObject.GetComponent<ArtHolder>();
        enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        spawnBlockAbstract = gameObject.GetComponent<SpawnBlockAbstract>();
    }

    /// <summary>
    /// Sets all blocks to be able to be moved, able to be selected, or hovered over
    /// </summary>
    internal void ResetBlockRestrictions()
    {
        GameObject[] blockGameObjects = GameObject.FindGameObjectsWithTag("Block"); // Block contains every block
        foreach (GameObject go in blockGameObjects)
        {
            TopLevelBlock topLevelBlock = go.GetComponent<TopLevelBlock>();
            // Objects tagged Block without a TopLevelBlock component are skipped.
            if (topLevelBlock != null)
            {
                topLevelBlock.canBeSelected = true;
                topLevelBlock.canBeMoveTo = true;
                topLevelBlock.canBeHovered = true;
            }
        }
    }

    /// <summary>
    /// Reverts changes made by ResetBlockRestrictions
    /// </summary>
    internal void RestrictAllBlocks()
    {
        GameObject[] blockGameObjects = GameObject.FindGameObjectsWithTag("Block"); // Block contains every block
        foreach (GameObject go in blockGameObjects)
        {
            TopLevelBlock topLevelBlock = go.GetComponent<TopLevelBlock>();
            if (topLevelBlock != null)
            {
                topLevelBlock.canBeSelected = false;
                topLevelBlock.canBeMoveTo = false;
                topLevelBlock.canBeHovered = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Start routine for removing matches from board
    /// </summary>
    public void StartClearMatch()
    {
        StartCoroutine(ClearMatch());
    }

    public IEnumerator PlayVOSound(float timer, int numMatchesClearing)
    {
        yield return new WaitForSeconds(timer);

        // Three matches play InterestingVO, four play HowDidYouVO, and five or more play
        // AmazingVO. Two or fewer play nothing.
        if (numMatchesClearing > 2)
        {
            if (numMatchesClearing > 4)
            {
                GlobalQueue.Enqueue(new SoundEvent("AmazingVO"), GlobalQueue.soundQueue);
            }
            else if (numMatchesClearing > 3)
            {
                GlobalQueue.Enqueue(new SoundEvent("HowDidYouVO"), GlobalQueue.soundQueue);
            }
            else
            {
                GlobalQueue.Enqueue(new SoundEvent("InterestingVO"), GlobalQueue.soundQueue);
            }
        }
    }

    IEnumerator PlayVOSoundMatch(int _numBlocksClearing)
    {
        yield return new WaitForSeconds(0.1f);

        // A single clear of more than five blocks always gets ToastyVO. Smaller clears get a
        // random line.
        if (_numBlocksClearing > 5)
        {
            GlobalQueue.Enqueue(new SoundEvent("ToastyVO"), GlobalQueue.soundQueue);
        }
        else
        {
            // Random.Range with ints excludes the upper bound, so whichClip is 0, 1 or 2, matching
            // the three cases.
            int whichClip = Random.Range(0, 3);
            switch (whichClip)
            {
                case 0:
                    GlobalQueue.Enqueue(new SoundEvent("HowDidYouVO"), GlobalQueue.soundQueue);
                    break;
                case 1:
                    GlobalQueue.Enqueue(new SoundEvent("AmazingVO"), GlobalQueue.soundQueue);
                    break;
                case 2:
                    GlobalQueue.Enqueue(new SoundEvent("InterestingVO"), GlobalQueue.soundQueue);
                    break;
            }
        }
    }

    /// <summary>
    ///  Throw flying limbs at the enemy using the pieces hit.
    /// </summary>
    /// <param name="limbList"></param>
    /// <param name="damagePerLimb"></param>
    /// <returns></returns>
    IEnumerator ThrowLimbs(List<LimbType> limbList, float damagePerLimb)
    {
        foreach (LimbType limb in limbList)
        {
            StartCoroutine(gameObject.GetComponent<SpawnThrownLimb>().ThrowLimbAcrossScreen(limb));
            StartCoroutine(gameObject.GetComponent<CombatTextBehavior>().CombatDamageText(damagePerLimb));
            // The 0.2 second gap staggers the limbs and their damage numbers instead of launching
            // them all at once.
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Calls event to see if there are any matches on the board
    /// </summary>
    public virtual void CheckBoardMatchEventRun()
    {
        StartCoroutine(CheckBoardMatchEventCoroutine());
    }

    /// <summary>
    /// Checks if there are matches available on the board
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckBoardMatchEventCoroutine()
    {
        int count = 500;
        // This waits until no other game logic or clearing is in progress. The counter only logs a
        // timeout; the wait continues regardless.
        while (GameLogicEvent.isDoingGameLogic || GameLogicEvent.isClearingMatches)
        {
            yield return null;
            count--;
            if (count < 0)
            {
                Debug.Log("CheckBoardMatchEvent timed out");
            }
        }
        // The flag is set while scanning so other queued logic waits until this check and any
        // clear it triggers have been started.
        GameLogicEvent.isDoingGameLogic = true;
        // The result is stored where RecursiveCheckMatch reads it. While the scan runs, this field
        // still holds the previous list, which is used to skip blocks.
        CheckBoardMatchEvent.clearMatchList = RecursiveCheckMatchWrapper();
        if (CheckBoardMatchEvent.clearMatchList.Count > 0)
        {
            new ClearMatchesEvent().Run();
        }
        GameLogicEvent.isDoingGameLogic = false;
        yield break;
    }

    /// <summary>
    /// Calls event to spawn new pieces onto the board
    /// </summary>
    public virtual void SpawnBlocksEventRun()
    {
    }

    /// <summary>
    /// Draws the first board onto the screen
    /// </summary>
    internal virtual void GenerateBoard()
    {
        // fills all of the board with suitable pieces, we make sure no initial matches occur
        for (int x = 0; x < boardWidth; x++)
        {
            // Columns are filled left to right and each column bottom to top. This guarantees the
            // two cells to the left and the two cells below are already created when
            // CheckBlocksForMatch reads them.
            for (int y = 0; y < boardHeight; y++)
            {
                BlockColor color = Algorithms.RandomEnumValue<BlockColor>();
                // Any and Dead are special colours and are never placed on a fresh board.
                while (color == BlockColor.Any || color == BlockColor.Dead)
                    color = Algorithms.RandomEnumValue<BlockColor>();

                bool noMatch = false;
                // A colour is rerolled until it would not complete a line of three with the two
                // cells to its left or the two below it. The board therefore starts with no
                // matches.
                while (!noMatch)
                {
                    // checking the two blocks to the left for matches, if either is true regenerate until they aren't
                    if (CheckBlocksForMatch(x, y, color, "left") || CheckBlocksForMatch(x, y, color, "down"))
                    {
                        // regenerate the color
                        color = Algorithms.RandomEnumValue<BlockColor>();
                        while (color == BlockColor.Any || color == BlockColor.Dead)
                            color = Algorithms.RandomEnumValue<BlockColor>();
                    }
                    else
                        noMatch = true;
                }
                GameObject block = CreateNewBlock(x, y, color);
            }
        }
    }

    /// <summary>
    /// Checks 2 spaces to the left or below the specified position for a match
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="color"></param>
    /// <param name="direction"> which way to look, 'left' or 'down' </param>
    /// <returns></returns>
    internal virtual bool CheckBlocksForMatch(int x, int y, BlockColor color, string direction)
    {
        // Any direction other than "left" is treated as "down".
        if (direction.Equals("left"))
        {
            // In the first two columns there are not two cells to the left, and this early return
            // keeps x - 2 in range. The y < 2 check below does the same for rows.
            if (x < 2)
                return false;

            BlockColor leftBlock = mainBoard[x - 1, y].gameObject.GetComponent<TopLevelBlock>().col;
            BlockColor leftLeftBlock = mainBoard[x - 2, y].gameObject.GetComponent<TopLevelBlock>().col;
            // A match is only possible when both neighbours share a colour and the new colour
            // equals it.
            if (leftBlock != leftLeftBlock) return false;
            return (color == leftBlock);
        }
        else
        {
            if (y < 2)
                return false;

            BlockColor downBlock = mainBoard[x, y - 1].gameObject.GetComponent<TopLevelBlock>().col;
            BlockColor downDownBlock = mainBoard[x, y - 2].gameObject.GetComponent<TopLevelBlock>().col;
            if (downBlock != downDownBlock) return false;
            return (color == downBlock);
        }

    }

    /// <summary>
    /// Creates a Game Object of type Block with a specified type
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="color"></param>
    /// <returns></returns>
    internal virtual GameObject CreateNewBlock(int x, int y, BlockColor color)
    {
        // The cube comes from a pool and may still carry a block component from earlier use. That
        // component is removed so the cube is set up afresh as a Regular block.
        GameObject b = MyPoolManager.Spawn("cube");

        // Destroy any existing TopLevelBlock components
        foreach (var topLevelBlock in b.GetComponents<TopLevelBlock>())
        {
            Destroy(topLevelBlock);
        }
        // Add a new Regular block component; the destroyed one is still found until the frame ends
        TopLevelBlock tlb = b.AddComponent<Regular>();

        // World position is the grid index scaled by block size plus a fixed offset. For example,
        // x = 2 with blockScale 1 gives 2 + 1.325 = 3.325.
        b.transform.position = new Vector3(x * GamePlayGUIPlacement.blockScale + blockXOffset, y * GamePlayGUIPlacement.blockScale + blockYOffset, 0);
        b.transform.rotation = Quaternion.identity;
        b.GetComponent<Renderer>().material.shader = Shader.Find("Decal");
        b.GetComponent<Renderer>().material.SetColor("_Color", Algorithms.ReturnColorFor(color));

        tlb.parent = this.gameObject;
        tlb.name = "Block[X:" + x + ",Y:" + y + "]ID:" + color;
        tlb.col = color;
        tlb.boardPosn = new Vector2 { x = x, y = y };
        // The block is registered in the grid here. From now on, the grid and the block's
        // boardPosn must be kept in step by every move.
        mainBoard[x, y] = b.transform;


        //to make the block edge texture work correctly
        b.transform.Rotate(new Vector3(0f, 0f, 180));

        return b;
    }
    /// <summary>
    /// Moves the selected block into the adjacent empty space in the swipe direction
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator SwapToBlankSpace(SwipeManager.SwipeDirection dir)
    {
        // This flag prevents overlapping moves. It is cleared at the end, so a second swipe during
        // the swapTimer wait is ignored rather than queued.
        if (isSwappingToBlankSpace) // don't swap to empty space during the last swap to empty space
        {
            yield break;
        }
        isSwappingToBlankSpace = true;
        // The method expects a block to be selected. It also expects the target cell to be on the
        // board and empty, because the grid entry is overwritten without a check.
        TopLevelBlock sel = TopLevelBlock.select.gameObject.GetComponent<TopLevelBlock>();
        switch (dir)
        {
            case SwipeManager.SwipeDirection.Left:
                float tX = TopLevelBlock.select.position.x - 1;
                float tY = TopLevelBlock.select.position.y;
                float tZ = TopLevelBlock.select.position.z;
                TopLevelBlock.select.position = new Vector3(tX, tY, tZ);
                // The grid is updated only after the visual move has had swapTimer to play. During
                // this wait the block is still recorded at its old cell.
                yield return new WaitForSeconds(swapTimer);

                mainBoard[(int)sel.boardPosn.x - 1, (int)sel.boardPosn.y] = mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y];
                mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y] = null;
                sel.boardPosn.x--;
                TopLevelBlock.select = null;
                break;

            case SwipeManager.SwipeDirection.Right:
                tX = TopLevelBlock.select.position.x + 1;
                tY = TopLevelBlock.select.position.y;
                tZ = TopLevelBlock.select.position.z;
                TopLevelBlock.select.position = new Vector3(tX, tY, tZ);
                yield return new WaitForSeconds(swapTimer);

                mainBoard[(int)sel.boardPosn.x + 1, (int)sel.boardPosn.y] = mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y];
                mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y] = null;
                sel.boardPosn.x++;
                TopLevelBlock.select = null;
                break;
        }

        isSwappingToBlankSpace = false;
        // A match check is queued after the move, because the block's new cell may complete a
        // line.
        GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
    }

    /// <summary>
    /// Checks whether two blocks are next to each other horizontally or vertically
    /// </summary>
    /// <param name="b1"></param>
    /// <param name="b2"></param>
    internal virtual bool CheckIfNear(TopLevelBlock b1, TopLevelBlock b2)
    {
        if (b1 == null || b2 == null)
        {
            return false;
        }

        // We check to see if block is within one unit to the left/right and up/down from selected block.
        bool checkX = (b1.boardPosn.x - b2.boardPosn.x >= -1 && b1.boardPosn.x - b2.boardPosn.x <= 1);
        bool checkY = (b1.boardPosn.y - b2.boardPosn.y >= -1 && b1.boardPosn.y - b2.boardPosn.y <= 1);
        // We check to make sure the block isn't diagonal, since we can't move Blocks diagonally.
        return checkX && checkY && (b1.boardPosn.x - b2.boardPosn.x == 0 || b1.boardPosn.y - b2.boardPosn.y == 0);
    }

    /// <summary>
    ///  When blocks are close together, swap them with each other.
    /// </summary>
    /// <returns></returns>
    IEnumerator Swap()
    {
        TopLevelBlock sel = TopLevelBlock.select.gameObject.GetComponent<TopLevelBlock>();
        TopLevelBlock mov = TopLevelBlock.moveTo.gameObject.GetComponent<TopLevelBlock>();

        if (sel == null || mov == null)
        {
            yield break;
        }

        // perform board/visual swap
        Vector3 tempPos = TopLevelBlock.select.position;
        TopLevelBlock.select.position = TopLevelBlock.moveTo.position;
        TopLevelBlock.moveTo.position = tempPos;
        // The grid entries are exchanged before the boardPosn values, because these indices still
        // read the old positions.
        mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y] = TopLevelBlock.moveTo;
        mainBoard[(int)mov.boardPosn.x, (int)mov.boardPosn.y] = TopLevelBlock.select;

        // Swap the board positions themselves
        int xTemp = (int)sel.boardPosn.x;
        int yTemp = (int)sel.boardPosn.y;
        sel.boardPosn.x = mov.boardPosn.x;
        sel.boardPosn.y = mov.boardPosn.y;
        mov.boardPosn.x = xTemp;
        mov.boardPosn.y = yTemp;
    }

    void ClearMatchLakAnimation()
    {
        //when he's attacking telegraph He'll use surprise or scared
        LakBehavior.LakAnimation randomAnimation = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
        // On turns before the enemy attacks, rolls are repeated until the default animation or
        // Laugh comes up. On the attack turn, Surprise is forced.
        if (enemyBehavior.attackCounter != enemyBehavior.attackEvery)
        {
            while (randomAnimation != default && randomAnimation != LakBehavior.LakAnimation.Laugh)
                randomAnimation = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
            string desc = LakBehavior.Description(randomAnimation);
            StartCoroutine(lakBehavior.PlayLakAnimation(desc));
        }
        else
        {
            while (randomAnimation != LakBehavior.LakAnimation.Surprise)
                randomAnimation = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
            string desc = LakBehavior.Description(randomAnimation);
            StartCoroutine(lakBehavior.PlayLakAnimation(desc));
        }
    }

    /// <summary>
    /// Checks to see if the player has fewer than 3 of every type. If so, end game
    /// </summary>
    internal virtual void CheckForLoseCondition()
    {
        int anyCount = 0;
        int purpleCount = 0;
        int yellowCount = 0;
        int blueCount = 0;
        int greenCount = 0;

        for (int x = 0; x < boardWidth; x++)
        {
            for (int y = 0; y < mainBoard.GetLength(1); y++) // we count the upper rows to see if there are more moves queued up
            {
                if (mainBoard[x, y] == null) continue;
                // An Any block counts toward every colour, so it can complete a match of any
                // colour. Salmon is tallied in anyCount alongside the Any blocks. Colours without
                // a case, such as Dead, are not counted.
                switch (mainBoard[x, y].gameObject.GetComponent<TopLevelBlock>().col)
                {
                    case BlockColor.Any:
                        anyCount++;
                        purpleCount++;
                        yellowCount++;
                        blueCount++;
                        greenCount++;
                        break;

                    case BlockColor.Blue:
                        blueCount++;
                        break;
                    case BlockColor.Green:
                        greenCount++;
                        break;
                    case BlockColor.Purple:
                        purpleCount++;
                        break;
                    case BlockColor.Salmon:
                        anyCount++;
                        break;
                    case BlockColor.Yellow:
                        yellowCount++;
                        break;
                }
            }
        }

        // The counts are always computed, but while StopLoseConditionCheck has this flag off, a
        // losing board is not acted on.
        if (doLoseCondition)
        {
            // The round is lost only when every tally is below three, meaning no colour can still
            // form a line of three. For example, 2 yellow plus 1 Any gives yellowCount 3, so play
            // continues.
            bool lose = yellowCount < 3 && anyCount < 3 && purpleCount < 3 && greenCount < 3 && blueCount < 3;
            if (lose)
            {
                StartCoroutine(gameObject.GetComponent<WinLoseBehavior>().PlayerLose());
            }
        }

    }


    #region Utilities
    /// <summary>
    /// Counts the number of block in the arrangement.
    /// </summary>
    /// <returns></returns>
    internal virtual int CountBlocksOnBoard()
    {
        int blockCount = 0;
        for (int x = 0; x < boardWidth; x++)
        {
            // Only the visible rows are counted. Blocks waiting in the upper half are not
            // included.
            for (int y = 0; y < boardHeight; y++)
            {
                if (mainBoard[x, y] == null) continue;
                else blockCount++;
            }
        }

        return blockCount;
    }

    /// <summary>
    /// Builds the current grid as text for testing.
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator CreateGrid()
    {
        string gridReader = string.Empty;

        // The outer index is bounded by boardWidth but used as the row. This relies on boardWidth
        // and boardHeight being equal, which they are at 6 and 6.
        for (int i = boardWidth - 1; i >= 0; i--)
        {
            for (int k = 0; k < boardHeight; k++)
            {
                if (mainBoard[k, i] != null)
                {
                    gridReader += mainBoard[k, i].GetComponent<TopLevelBlock>().boardPosn.x; //jsut to check board pos
                    gridReader += mainBoard[k, i].GetComponent<TopLevelBlock>().boardPosn.y + " ";
                }
                else
                {
                    gridReader += "nn ";
                }

                // A line break is written after the last cell of each row.
                if (k == boardWidth - 1)
                {
                    gridReader += "\r\n";
                }
            }
        }

        yield return new WaitForSeconds(3f);
    }
    #endregion

   /// <summary>
   /// Goes through the grid to look for matches
   /// </summary>
   /// <returns></returns>
    internal virtual
        List<List<TopLevelBlock>> RecursiveCheckMatchWrapper()
    {
        List<List<TopLevelBlock>> result = new List<List<TopLevelBlock>>();


        for (int i = 0; i < boardWidth; i++)
        {
            for (int j = 0; j < boardHeight; j++)
            {
                List<TopLevelBlock> newMatch = RecursiveCheckMatch(new Vector2(i, j), new List<TopLevelBlock>());

                // A new group is dropped if any of its positions already appears in an accepted
                // group. This way a match found again from a different starting cell is reported
                // once.
                if ((newMatch.Count > 0)
                    && !newMatch.Any(tlb => result.Any(li => li.Any(t => t.boardPosn.Equals(tlb.boardPosn))))
                    )
                {
                    // Groups that contain a block already marked as being cleared are left out, so
                    // the same blocks are not cleared twice while an animation is still running.
                    if (!newMatch.Any(block => block.isBeingCleared))
                    {
                        result.Add(newMatch);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Recursively checks for unested matches on the board. Continuously searches until there are no more matches on the board
    /// </summary>
    /// <param name="posn"></param>
    /// <param name="tlbList"></param>
    /// <returns></returns>
    public virtual List<TopLevelBlock> RecursiveCheckMatch(Vector2 posn, List<TopLevelBlock> tlbList)
    {
        if (mainBoard[(int)posn.x, (int)posn.y] == null)
        {
            return tlbList;
        }

        // Positions that already belong to a group in the pending clear list are skipped, so a
        // block that is about to be cleared never seeds or joins a second group.
        bool containsMatchAlready = CheckBoardMatchEvent.clearMatchList.Any(i => i.Any(j => j.boardPosn.Equals(posn)));
        if (containsMatchAlready)
            return tlbList;

        TopLevelBlock sel = mainBoard[(int)posn.x, (int)posn.y].GetComponent<TopLevelBlock>();

        // The counter names are crossed relative to the scan directions. rightMatches counts
        // same-coloured blocks to the left (lower x), and leftMatches counts those to the right.
        // upMatches counts higher y, and downMatches counts lower y. The recursion further down
        // relies on exactly this pairing.
        int leftMatches = 0, downMatches = 0, rightMatches = 0, upMatches = 0;

        // check left
        for (int x = (int)sel.boardPosn.x - 1; x >= 0; x--)
        {
            if (mainBoard[x, (int)sel.boardPosn.y] == null)
            {
                break;
            }
            BlockColor colg = mainBoard[x, (int)sel.boardPosn.y].gameObject.GetComponent<TopLevelBlock>().col;
            if (colg == sel.col)
            {
                rightMatches++;
            }
            else
            {
                break;
            }
        }

        // check right
        for (int x = (int)sel.boardPosn.x + 1; x < boardWidth; x++)
        {
            if (mainBoard[x, (int)sel.boardPosn.y] == null)
            {
                break;
            }
            BlockColor colg = mainBoard[x, (int)sel.boardPosn.y].GetComponent<TopLevelBlock>().col;
            if (colg == sel.col)
            {
                leftMatches++;
            }
            else
            {
                break;
            }
        }

        // check down
        for (int y = (int)sel.boardPosn.y + 1; y < boardHeight; y++)
        {
            if (mainBoard[(int)sel.boardPosn.x, y] == null)
            {
                break;
            }
            BlockColor colg = mainBoard[(int)sel.boardPosn.x, y].GetComponent<TopLevelBlock>().col;
            if (mainBoard[(int)sel.boardPosn.x, y] == null) Debug.LogError("mainBoard[sel.boardPosn.x, u] is null");
            if (colg == sel.col)
            {
                upMatches++;
            }
            else
            {
                break;
            }
        }

        // check up
        for (int y = (int)sel.boardPosn.y - 1; y >= 0; y--)
        {
            if (mainBoard[(int)sel.boardPosn.x, y] == null)
            {
                break;
            }
            BlockColor colg = mainBoard[(int)sel.boardPosn.x, y].GetComponent<TopLevelBlock>().col;
            if (colg == sel.col)
            {
                downMatches++;
            }
            else
            {
                break;
            }
        }

        // A run needs two matching neighbours in one line plus this block. For example, 1 to the
        // left and 1 to the right gives a line of three. Horizontal and vertical counts are never
        // combined, so an L shape of 2+2 counts only if one arm reaches two on its own.
        if (rightMatches + leftMatches >= 2 || upMatches + downMatches >= 2)
        { // if horizontal matches or vertical matches is greater than 3, we have enough matches
            bool contains = tlbList.Any(i => i.boardPosn.Equals(posn));
            if (!contains)
            {
                // The block is added before recursing, so each neighbour's contains check sees it.
                // That check is what stops the recursion from bouncing back and forth between two
                // cells forever.
                tlbList.Add(sel); // we add all matched blocks 
            }
            else
            {
                return tlbList; // if list already has block in it, skip, and return it
            }

            if (rightMatches + leftMatches >= 2)
            {
                //check all blocks on one side
                for (int i = 1; i <= rightMatches; i++)
                {
                    Vector2 newPos = new Vector2(); // this will loop until our match so we can regenerate them to be different colors
                    newPos.x = (int)posn.x - i;
                    newPos.y = (int)posn.y;
                    bool contains2 = tlbList.Any(t => t.boardPosn.Equals(newPos));
                    if (!contains2)
                    {
                        List<TopLevelBlock> nextIter = RecursiveCheckMatch(newPos, tlbList);
                        // Union merges by reference, so a block reached through several branches
                        // appears once. The merged list is assigned back so later branches see
                        // everything found so far.
                        tlbList = tlbList.Union(nextIter).ToList();
                    }
                    else
                    {
                        // Reaching a position that is already in the list means the rest of this
                        // side was covered by an earlier branch.
                        break;
                    }
                }

                //check all blocks on other side
                for (int i = 1; i <= leftMatches; i++)
                {
                    Vector2 newPos = new Vector2();
                    newPos.x = (int)posn.x + i;
                    newPos.y = (int)posn.y;
                    bool contains2 = tlbList.Any(t => t.boardPosn.Equals(newPos));
                    if (!contains2)
                    {
                        List<TopLevelBlock> nextIter = RecursiveCheckMatch(newPos, tlbList);
                        tlbList = tlbList.Union(nextIter).ToList();
                    }
                    else
                    {
                        break;
                    }
                }

            }
            if (upMatches + downMatches >= 2)
            {
                //check all blocks on one side
                for (int i = 1; i <= downMatches; i++)
                {
                    Vector2 newPos = new Vector2();
                    newPos.x = (int)posn.x;
                    newPos.y = (int)posn.y - i;
                    bool contains2 = tlbList.Any(t => t.boardPosn.Equals(newPos));
                    if (!contains2)
                    {
                        List<TopLevelBlock> nextIter = RecursiveCheckMatch(newPos, tlbList);
                        tlbList = tlbList.Union(nextIter).ToList();
                    }
                    else
                    {
                        break;
                    }
                }

                //check all blocks on other side
                for (int i = 1; i <= upMatches; i++)
                {
                    Vector2 newPos = new Vector2();
                    newPos.x = (int)posn.x;
                    newPos.y = (int)posn.y + i;
                    bool contains2 = tlbList.Any(t => t.boardPosn.Equals(newPos));
                    if (!contains2)
                    {
                        List<TopLevelBlock> nextIter = RecursiveCheckMatch(newPos, tlbList);
                        tlbList = tlbList.Union(nextIter).ToList();
                    }
                    else
                    {
                        break;
                    }
                }
            }

        }

        return tlbList;
    }

    #region Lose Condition
    /// <summary>
    /// Coroutine for lose condition
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckForLoseLoop()
    {
        GlobalQueue.Enqueue(new CheckForLoseConditionEvent(), GlobalQueue.gameLogicQueue);
        yield return new WaitForSeconds(1f);
        // Each pass starts the next one, so the check is queued about once per second for as long
        // as this object runs coroutines.
        StartCoroutine(CheckForLoseLoop());
    }

    public IEnumerator StopLoseConditionCheck()
    {
        Debug.Log("stopping lose condition check");
        doLoseCondition = false;
        // The lose condition is suspended for five seconds and then turned back on.
        yield return new WaitForSeconds(5f);
        Debug.Log("starting lose condition check again");
        doLoseCondition = true;
    }
    #endregion
    public static float blockXOffset = 1.325f;
    public static float blockYOffset = 0.45f;
    public readonly int boardWidth = 6; // 6 tall
    public readonly int boardHeight = 6; // 6 wide

    /// <summary>
    /// This is the screen aspect ratio relative to 16:9. For example, 1920x1080 gives 1.0, and
    /// 2400x1080 gives 2.222 / 1.778 = 1.25.
    /// </summary>
    protected static float aspectDelta = (Screen.width * 1f / Screen.height) / (1600f / 900f);
    protected static List<TopLevelBlock> matchesListForCombos = new List<TopLevelBlock>();
}
