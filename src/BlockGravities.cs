/*
 * Moves blocks on the shared board to close gaps, first downward within columns and then leftward
 * across empty columns. Each gravity kind runs as a coroutine behind the static
 * GravityEvent.isGravityOn flag. Each coroutine first rewrites board indices and the block's
 * boardPosn, then animates the transforms frame by frame toward those cells. It speeds up by acc
 * each step, up to maxSpeed. When every block has settled, it clears the flag and queues a
 * CheckBoardMatchEvent so the moved blocks can form new matches.
 */
using UnityEngine;
using System.Collections;

public class BlockGravities : MonoBehaviour {
	GameObject controller;
	Transform[,] mainBoard;
	TopLevelBlock block;
	BoardBehavior boardBehavior;
	SpawnBlockAbstract sba;
	public float blockAcceleration ;

	internal float acc;
	/// <summary>
	/// This field initializer reads GamePlayGUIPlacement.blockScale when the component is
	/// constructed, so that value must already be set by then.
	/// </summary>
	internal float maxSpeed = .17f * GamePlayGUIPlacement.blockScale;

	void Start () {
		mainBoard = gameObject.GetComponent<BoardBehavior>().mainBoard;
		acc = blockAcceleration * GamePlayGUIPlacement.blockScale;
		boardBehavior = gameObject.GetComponent<BoardBehavior>();
		sba = gameObject.GetComponent<SpawnBlockAbstract>();
	}

	/// <summary>
	/// The component may be added after this one starts, so the lookup is retried every frame until
	/// it succeeds.
	/// </summary>
	void Update() {

		if ( sba == null ) {
			sba = gameObject.GetComponent<SpawnBlockAbstract>();
		}
	}

	public void DownwardGravityEventRun() {
		StartCoroutine ( DownwardGravityEventCoroutine() );
	}

	/// <summary>
	/// Only one gravity pass runs at a time, guarded by GravityEvent.isGravityOn; it waits for
	/// match clearing and any pass that started while it waited to finish first.
	/// </summary>
	IEnumerator  DownwardGravityEventCoroutine() {

		if ( GravityEvent.isGravityOn == true ) {
			yield break ;
		}

		// Each guard passes only when nothing else is clearing or falling, which keeps this pass
		// from racing another one on mainBoard.
		while ( GameLogicEvent.isClearingMatches == true || GravityEvent.isGravityOn ) {
			yield return null;
		}

		GravityEvent.isGravityOn = true;
		bool everyBlockInPlace = true;
		float accel = acc ;
		float maxSp = maxSpeed ;
		// Speed starts at zero, so the first pass only rewrites board positions and moves nothing.
		float sp = 0 ;

		do{
		everyBlockInPlace = true ;

		// Rows are scanned bottom-up, so lower blocks claim their new cells before the blocks
		// above them count the empty cells below. For a column with blocks at 0, 3 and 5, the
		// block at 3 finds 1 and 2 empty and moves to 1. The block at 5 then finds 2, 3 and 4
		// empty and moves to 2.
		for ( int j = 0 ; j < boardBehavior.mainBoard.GetLength(1); j++ ){
			for ( int i = 0; i < boardBehavior.boardWidth; i++ ){

				if ( 	mainBoard[i,j] == null  )
					continue;

					GameObject block = mainBoard[i,j].gameObject ;
					TopLevelBlock blockBehavior = block.GetComponent<TopLevelBlock>();

					// CountSpaceBelow returns the row the block should land in, not a count of
					// gaps.
					int spacesBelow = blockBehavior.CountSpaceBelow();

					//if there are spaces below, update the gameboard
					if ( spacesBelow != blockBehavior.boardPosn.y ) {
						blockBehavior.boardPosn.y = spacesBelow ;
						mainBoard[i,spacesBelow] = mainBoard[i,j];
						mainBoard[i,j] = null;
					}

				// This is the block's distance from its target row, less the Y offset. The block
				// keeps moving until that distance is effectively zero.
				if (  Mathf.Abs(blockBehavior.boardPosn.y *GamePlayGUIPlacement.blockScale- block.transform.position.y ) - BoardBehavior.blockYOffset  > .00001f ) {
					everyBlockInPlace = false;
					blockBehavior.MoveIncrementallyDown(sp);
				}
				else {
				}
			}//end inner for loop
		}//end outer for loop

		sp += accel;

		if ( sp > maxSp ) {
			sp = maxSp;
		}

            yield return new WaitForFixedUpdate();
        } while (!everyBlockInPlace);
        GravityEvent.isGravityOn = false;

        // Falling blocks can line up new matches, so a match check always follows a finished pass.
        GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);

    }

	/// <summary>
	/// Returns true when any block tagged "Block" sits at or above boardHeight, which is the spawn
	/// area above the visible board.
	/// </summary>
	bool AreSpawnedBlocksFalling() {
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Block");
		foreach ( GameObject g in gameObjects ) {
			TopLevelBlock block = g.GetComponent<TopLevelBlock>();
			if ( block != null ) {
				if ( block.boardPosn.y >= boardBehavior.boardHeight )
					return true;
			}
			
			
		}
		return false;
	}

	public void SidewardGravityEventRun() {
		StartCoroutine ( SidewardGravityEventCoroutine() );
	}

    IEnumerator SidewardGravityEventCoroutine() {

        if (GravityEvent.isGravityOn == true) {
            yield break;
        }

        // The sideways pass waits for spawning rather than for match clearing.
        while ( SpawnBlockAbstract.isSpawning == true || GravityEvent.isGravityOn ) {
            yield return null;
        }

        GravityEvent.isGravityOn = true;

        bool everyBlockInPlace = true;
        // Column emptiness is captured once, before any block moves. Every block then uses the
        // same snapshot to compute its shifted column.
        bool[] ifEmptyArray = new bool[boardBehavior.boardWidth];
        for (int width = 0; width < boardBehavior.boardWidth; width++) {
            bool isEmpty = true;
            for (int row = 0; row < boardBehavior.mainBoard.GetLength(1); row++) {
                if (mainBoard[width, row] != null) {
                    isEmpty = false;
                }
            }
            ifEmptyArray[width] = isEmpty;
        }

        float accel = acc;
        float maxSp = maxSpeed;
        float sp = 0;
		
		// Columns are processed left to right, so each target cell lies in an already emptied or
		// already shifted column. Each block moves left by the number of empty columns at or left
		// of it.
		for (int x = 0; x < boardBehavior.boardWidth; x++)
        {
            for (int y = 0; y < boardBehavior.boardHeight; y++)
            {
                if (mainBoard[x, y] == null)
                    continue;

                GameObject block = mainBoard[x, y].gameObject;
                TopLevelBlock blockBehavior = block.GetComponent<TopLevelBlock>();

                int newXPos = blockBehavior.GetNewXPos(ifEmptyArray);

                if (newXPos != blockBehavior.boardPosn.x) {
                    blockBehavior.boardPosn.x = newXPos;
                    mainBoard[(int)blockBehavior.boardPosn.x, y] = mainBoard[x, y];
                    mainBoard[x, y] = null;
                }
            }
        }

		//while the blocks ain't in place then continue moving blocks incrementally
		do {
			everyBlockInPlace = true ;
			
			for ( int i = 0; i < boardBehavior.boardWidth; i++ ){
				for ( int j = 0 ; j < boardBehavior.boardHeight; j++ ){
					
					if ( 	mainBoard[i,j] == null  )
						continue;
					
					GameObject block = mainBoard[i,j].gameObject ;
					TopLevelBlock blockBehavior = block.GetComponent<TopLevelBlock>();
					
					if ( Mathf.Abs(blockBehavior.boardPosn.x *GamePlayGUIPlacement.blockScale - block.transform.position.x ) - BoardBehavior.blockXOffset > .001 ) {
						everyBlockInPlace = false;
						blockBehavior.MoveIncrementallyLeft(sp);
					}
				}
			}

			sp += accel ;
			
			if ( sp > maxSp ) {
				sp = maxSp ;
			}

            // Unlike the downward pass, each step waits a fixed 0.01 seconds rather than a physics
            // step.
            yield return new WaitForSeconds(0.01f);
        } while (!everyBlockInPlace);

        GravityEvent.isGravityOn = false;
        GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
    }
}
