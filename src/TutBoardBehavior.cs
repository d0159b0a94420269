/*
 * Runs the tutorial board. It builds a fixed 6x6 color layout one block at a time. The restriction
 * methods then lock the hover, move and select flags of every block except the cells a tutorial
 * step allows, and place the blackout overlay. ClearMatch and SwapToBlankSpace wrap the inherited
 * logic: they queue a TutMatchMadeEvent when matches exist, and a board check after a move into an
 * empty cell. The static flags are reset in Start and read by TutSwipeEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutBoardBehavior : BoardBehavior
{
	/// <summary>
	/// Filled by InitColorGrid and read as colorGrid[x, y] by BuildBoard, so it must be set before
	/// the board is generated.
	/// </summary>
	private StaticVariables.BlockColor[,] colorGrid;

	public float Mixpanel_tutorialStartTimer = 0;

	/// <summary>
	/// Static, so the value outlives this instance; Start sets it back to false for each new
	/// tutorial board.
	/// </summary>
	internal static bool shouldThrowLimbs = false;

	/// <summary>
	/// Read by TutSwipeEvent; while false, valid tutorial swipes do not queue the enemy attack
	/// countdown.
	/// </summary>
	internal static bool enemyAvailable = false;

	protected override void Awake()
	{
		Debug.Log("MAINBOARD INITED");
		mainBoard = new Transform[boardWidth, boardHeight * 2];
	}

	protected override void Start()
	{
		Mixpanel_tutorialStartTimer = 0;
		spawnBlockAbstract = gameObject.GetComponent<SpawnBlockAbstract>();
		InitColorGrid(1);
		InitRefs();
		shouldThrowLimbs = false;		
		enemyAvailable = false;

		if (addToClearMatchList == null)
		{
			addToClearMatchList = new List<TopLevelBlock>();
		}
	}

	protected void Update()
	{
		CheckIfSatisfiedEvent();
		Mixpanel_tutorialStartTimer += Time.deltaTime;
	}

	private void OnApplicationQuit()
	{
		string eventName = "Quit Tutorial";
		Dictionary<string,object> properties = new Dictionary<string,object>();
		
		// Needs an AfterFirstWinSequence on the same GameObject; without one GetComponent returns
		// null and reading its progress throws.
		properties.Add("Tutorial part progress", GetComponent<AfterFirstWinSequence>().Mixpanel_tutorialPartCompleted);
		
		Mixpanel.SendEvent(eventName, properties);
	}
	
	/// <summary>
	/// Unity calls this both when pausing and when resuming; the event is sent on pausing.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if (!paused)
			return;
		string eventName = "Paused Tutorial";
		Dictionary<string, object> properties = new Dictionary<string, object>();
		properties.Add("Tutorial part progress", GetComponent<AfterFirstWinSequence>().Mixpanel_tutorialPartCompleted);
		
		Mixpanel.SendEvent(eventName, properties);
	}

	internal void SwapTwoBlocksRestriction()
	{
		ResetBlockRestrictions();

		Vector2 endPosn = new Vector2(0, 5);

		// Multiplying by 1.0f forces float division; a 1920x1200 screen gives 1.6, inside the
		// band, so aspectCorr becomes 0.3.
		float screenRatio = (Screen.width * 1.0f) / Screen.height;
		float aspectCorr = 0.0f;
		if (screenRatio > 1.55f && screenRatio < 1.65f)
		{
			aspectCorr = .3f;
		}
		artHolder.twoBlockBlackout.SetActive(true);
		// Cell position plus the Lerp of the two offsets by aspectDelta; with aspectDelta 0 on a
		// 1.6 screen, x = 0 + 0.3 + 3.02 = 3.32 and y = 5 + 0.4 = 5.4.
		artHolder.twoBlockBlackout.transform.position = new Vector3(endPosn.x + aspectCorr, endPosn.y, artHolder.twoBlockBlackout.transform.position.z) + Vector3.Lerp(new Vector3(3.02f, 0.4f, 0), new Vector3(1.45f, 0.3812f, 0), aspectDelta);

		for (int x = 0; x < boardWidth; x++)
		{
			for (int y = 0; y < boardHeight; y++)
			{
				Vector2 currPosn = new Vector2(x,y);

				// Every cell except (0, 5) is locked; each mainBoard cell in range must already
				// hold a block, since a null entry throws on GetComponent.
				if (!currPosn.Equals(endPosn))
				{
					TutBlockBehavior blockBehavior = mainBoard[x, y].GetComponent<TutBlockBehavior>();
					blockBehavior.canBeHovered = false;
					blockBehavior.canBeMoveTo = false;
					blockBehavior.canBeSelected = false;
				}
			}
		}
	}
	
	internal void MakeFirstMatchRestriction()
	{
		ResetBlockRestrictions();
		float screenRatio = (Screen.width * 1.0f) / Screen.height;
		float aspectCorr = 0.0f;
		if (screenRatio > 1.55f && screenRatio < 1.65f)
		{
			aspectCorr = .3f;
		}
		
		Vector2 forwardSwapPosn = new Vector2(1, 5);
		Vector2 rotationPosn = new Vector2(1, 4);

		artHolder.twoBlockBlackout.SetActive(true);
		artHolder.twoBlockBlackout.transform.position = new Vector3(rotationPosn.x + aspectCorr, rotationPosn.y, artHolder.twoBlockBlackout.transform.position.z) + Vector3.Lerp(new Vector3(2.7f, 0.572f, 0), new Vector3(1.38f, 0.572f, 0), aspectDelta);
		// Rotate is relative, so each call turns the overlay another 90 degrees about z; a second
		// call leaves it at 180.
		artHolder.twoBlockBlackout.transform.Rotate(0, 0, 90);

		for (int x = 0; x < boardWidth; x++)
		{
			for (int y = 0; y < boardHeight; y++)
			{
				Vector2 currPosn = new Vector2(x,y);

				if (!currPosn.Equals(forwardSwapPosn) && !currPosn.Equals(rotationPosn))
				{
					TutBlockBehavior blockBehavior = mainBoard[x, y].GetComponent<TutBlockBehavior>();
					blockBehavior.canBeHovered = false;
					blockBehavior.canBeMoveTo = false;
					blockBehavior.canBeSelected = false;
				}
			}
		}
	}

	internal void EmptySwipeRightRestriction(ref TopLevelBlock tlb)
	{
		for(int x=0; x < boardWidth; x++)
		{
			for(int y=0; y < boardHeight; y++)
			{
				Vector2 selectedPosn = new Vector2((float)x, (float)y);
				// Unlike the other restriction methods, empty cells are skipped and nothing is
				// reset first, so locks only pile onto the current state and tlb keeps whatever
				// flags it had.
				if (mainBoard[x,y] == null) continue;

				TopLevelBlock block = mainBoard[x, y].gameObject.GetComponent<TopLevelBlock>();

				if (block != null && !tlb.Equals(block))
				{
					TutBlockBehavior blockBehavior = mainBoard[x,y].GetComponent<TutBlockBehavior>();
					blockBehavior.canBeHovered = false;
					blockBehavior.canBeMoveTo = false;
					blockBehavior.canBeSelected = false;
				}
			}
		}
	}

	private void InitColorGrid(int stage)
	{
		StaticVariables.BlockColor blue = StaticVariables.BlockColor.Blue;
		StaticVariables.BlockColor green = StaticVariables.BlockColor.Green;
		StaticVariables.BlockColor salmon = StaticVariables.BlockColor.Salmon;
		StaticVariables.BlockColor yellow = StaticVariables.BlockColor.Yellow;
		StaticVariables.BlockColor purple = StaticVariables.BlockColor.Purple;

		switch (stage)
		{
			case 1: // White board
				// Each inner row is one x column listed from y = 0 upward, because BuildBoard
				// reads colorGrid[x, y]; for example colorGrid[0, 5] is blue. A boardWidth or
				// boardHeight above 6 would index out of range.
				colorGrid = new StaticVariables.BlockColor[,]{
					{ yellow, green, purple, salmon, yellow, blue},
					{ yellow, green, purple, salmon, yellow, salmon},
					{ green, yellow, salmon, purple, blue, green},
					{ salmon, purple, green, yellow, blue, green},
					{ purple, salmon, blue, green, yellow, blue},
					{ purple, salmon, blue, green, yellow, salmon}};
				break;
		}
	}

	internal IEnumerator BuildBoard()
	{
		// TutSwipeEvent drops every swipe while this is set, so blocks cannot be moved mid-build.
		SwipeEvent.swipeNoneRestriction = true;

		for (int y = 0; y < boardHeight; y++)
		{
			for (int x = 0; x < boardWidth; x++)
			{
				{
					StaticVariables.BlockColor blockColor = colorGrid[x, y];
					GameObject newBlock = CreateNewBlock(x, y, blockColor);
					// One block per 0.025 s, left to right within each row from the bottom; a 6x6
					// board waits 0.9 s in total before RestrictAllBlocks runs.
					yield return new WaitForSeconds(.025f);
				}
			}
		}




		SwipeEvent.swipeNoneRestriction = false;
		RestrictAllBlocks();
	}

	internal override void GenerateBoard()
	{
		StartCoroutine(BuildBoard());
	}

	internal override GameObject CreateNewBlock(int x, int y, StaticVariables.BlockColor color)
	{
		GameObject tlBlock = MyPoolManager.Spawn("cube");

		// Removes every TopLevelBlock script on the pooled cube so the TutBlockBehavior added next
		// drives it; Destroy takes effect at the end of the frame, so both exist until then.
		foreach (TopLevelBlock script in tlBlock.GetComponents<TopLevelBlock>())
		{
			Destroy(script);
		}
		
		TutBlockBehavior blockBehavior = tlBlock.AddComponent<TutBlockBehavior>();
		blockBehavior.canBeSelected = false;
		blockBehavior.canBeMoveTo = false;
		blockBehavior.canBeHovered = false;
		
		// Cell (2, 3) lands at (2*blockScale + blockXOffset, 3*blockScale + blockYOffset, 0).
		tlBlock.transform.position = new Vector3(x * GamePlayGUIPlacement.blockScale + blockXOffset, y * GamePlayGUIPlacement.blockScale + blockYOffset, 0);
		tlBlock.transform.rotation = Quaternion.identity;
		
		tlBlock.GetComponent<Renderer>().material.shader = Shader.Find("Decal");
		tlBlock.GetComponent<Renderer>().material.SetColor("_Color", Algorithms.ReturnColorFor(color));
		
		TopLevelBlock tlBlockScript = blockBehavior;
		tlBlockScript.parent = this.gameObject;
		tlBlockScript.name = "Block[X:" + x + ",Y:" + y + "]ID:" + color;
		tlBlockScript.col = color;
		tlBlockScript.boardPosn = new Vector2();
		tlBlockScript.boardPosn.x = x;
		tlBlockScript.boardPosn.y = y;
		
		mainBoard[x, y] = tlBlock.transform;

		tlBlock.transform.Rotate(new Vector3(0f, 0f, 180f));

		return tlBlock;
	}

	protected override IEnumerator ClearMatch()
	{
		// Leaves at once if a clear is already running, so a second request neither waits nor
		// queues the tutorial event.
		if (GameLogicEvent.isClearingMatches)
		{
			yield break;
		}
		while (GravityEvent.isGravityOn)
		{
			yield return null;
		}
		
		// Cleared matches !!!!!! 
		if (CheckBoardMatchEvent.clearMatchList.Count > 0)
		{			
			GlobalQueue.tutorialQueue.Add(new TutMatchMadeEvent());
		}

		StartCoroutine(base.ClearMatch());
	}

	public override IEnumerator SwapToBlankSpace(SwipeManager.SwipeDirection dir)
	{
		//bit flag to set which blocks can be interacted before this animation finishes
		if (isSwappingToBlankSpace)
		{
			yield break;
		}
		
		// Set before any wait so calls during the slide exit at the guard above; cleared only at
		// the end of this coroutine.
		isSwappingToBlankSpace = true;


		//this script is attached to the collider object
		TopLevelBlock sel = TopLevelBlock.select.gameObject.GetComponent<TopLevelBlock>();
		
		float tX;
		float tY;
		float tZ;
		// Only Left and Right move anything; for Up or Down the flag is cleared, the selection
		// stays, and a board check is still queued.
		switch (dir)
		{
			case SwipeManager.SwipeDirection.Left:
				tX = TopLevelBlock.select.position.x - 1;
				tY = TopLevelBlock.select.position.y;
				tZ = TopLevelBlock.select.position.z;
				// The transform moves one world unit at once; mainBoard and boardPosn change only
				// after swapTimer, which is why sel was read before select is cleared.
				TopLevelBlock.select.position = new Vector3(tX, tY, tZ);
			
				yield return new WaitForSeconds(swapTimer);
			
				mainBoard[(int)sel.boardPosn.x - 1, (int)sel.boardPosn.y] = mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y];
				mainBoard[(int)sel.boardPosn.x, (int)sel.boardPosn.y] = null;
				sel.boardPosn.x--;
			
				if (enemyAvailable)
				{
				}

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
			
				if (enemyAvailable)
				{
				}

				TopLevelBlock.select = null;
				break;
		}

		isSwappingToBlankSpace = false;
		GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
	}
}
