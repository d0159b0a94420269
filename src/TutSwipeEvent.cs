/*
 * Checks a tutorial swipe against the static restriction flags and the board, then queues the
 * matching move event and its follow-ups on the game logic queue. Off the tutorial board a valid
 * move also queues the lose check, enemy countdown and block spawning. On it, only the countdown
 * is queued, and only while an enemy is available.
 */
using System.Collections; // this takes care of the `IEnumerator`s needed for swapping
using System.Collections.Generic;
using UnityEngine;

public class TutSwipeEvent : SwipeEvent
{
	public TutSwipeEvent (SwipeManager.SwipeDirection direction, Vector2 posn) : base (direction, posn)
	{
		
	}
	
	public override void Run() 
	{
		bool validMove = false;

		// Restrictions are checked in this order; each rejection clears the selection and returns
		// before OnMatchEndEvent is queued, as does a None swipe.
		if (swipeRightRestriction && _direction != SwipeManager.SwipeDirection.Right)
		{
			//restricts swipes to the right
			TopLevelBlock.select = null;
			return;
		}

		if (swipeDownRestriction && _direction != SwipeManager.SwipeDirection.Down)
		{
			//restricts swipes downwards
			TopLevelBlock.select = null;
			return;
		}

		if (swipeNoneRestriction)
		{
			TopLevelBlock.select = null;
			return;
		}

		//NOTE: THIS PARTICULAR INITIAL SOLUTION ALONE CAN KINDA ASSUMES THAT WE HAVE 15 or lesser blocks; and no color restrictions
		switch (_direction)
		{
			case SwipeManager.SwipeDirection.None:
				return; 
			case SwipeManager.SwipeDirection.Left:
				// have the block move up and down, and then set back
				if (_posn.x > 0)
				{
					//basic swap
					if (_mainBoard[(int)_posn.x - 1, (int)_posn.y] == null)
					{
						validMove = true;
						GlobalQueue.Enqueue(new SwipeToEmptyEvent(_direction, _posn), GlobalQueue.gameLogicQueue);
						// A move into an empty cell breaks out early, so no SwipeLeftEvent is
						// queued; a swap, or a left swipe from column 0 that moves nothing, still
						// queues it.
						break;
					}
					else
					{
						validMove = true;
						GlobalQueue.Enqueue(new SwapBlocksEvent(_direction, _posn), GlobalQueue.gameLogicQueue);
					}
				}
				GlobalQueue.tutorialQueue.Add(new SwipeLeftEvent());
				break;
			case SwipeManager.SwipeDirection.Right:
				if (_posn.x + 1 < _boardBehavior.boardWidth) 
				{
					if (_mainBoard[(int)_posn.x + 1, (int)_posn.y] == null)
					{
						validMove = true;
						GlobalQueue.Enqueue(new SwipeToEmptyEvent(_direction, _posn), GlobalQueue.gameLogicQueue);
						break;
					}
					else
					{
						validMove = true;
						GlobalQueue.Enqueue(new SwapBlocksEvent(_direction, _posn), GlobalQueue.gameLogicQueue);
					}
				}
				GlobalQueue.tutorialQueue.Add(new SwipeRightEvent());
				break;
			case SwipeManager.SwipeDirection.Up:
				// Up needs a block above; swiping up into an empty cell is not a valid move.
				if (_posn.y + 1 < _boardBehavior.boardHeight && _mainBoard [(int)_posn.x, (int)_posn.y + 1] != null) {
					validMove = true;
					GlobalQueue.Enqueue (new SwapBlocksEvent (_direction, _posn), GlobalQueue.gameLogicQueue);
				}
				break;
			case SwipeManager.SwipeDirection.Down:
				// have the block move up and down, and then set back
				if (_posn.y > 0) {
					// An empty cell below a block throws here, so a downward swipe can only ever
					// be a swap.
					if(_mainBoard[(int)_posn.x, (int)_posn.y -1] == null)
					{
						throw new System.Exception("There's null below a block when swiping");
					}
					validMove = true;
					GlobalQueue.Enqueue(new SwapBlocksEvent(_direction, _posn), GlobalQueue.gameLogicQueue);
				}
				break;
		}
		
		if (validMove)
		{
			GamePlayScript.numTotalSwaps++;
			GlobalQueue.Enqueue(new CheckForResultOfSwapEvent(), GlobalQueue.gameLogicQueue);
			GlobalQueue.Enqueue(new SoundEvent("BlockSwapFX"), GlobalQueue.soundQueue);
			if (_boardBehavior is TutBoardBehavior)
			{
				if (TutBoardBehavior.enemyAvailable)
				{
					GlobalQueue.Enqueue(new DecrementEnemyAttackCounterEvent(), GlobalQueue.gameLogicQueue);
				}
			}
			else
			{
				GlobalQueue.Enqueue(new CheckForLoseConditionEvent(), GlobalQueue.gameLogicQueue);
				GlobalQueue.Enqueue(new DecrementEnemyAttackCounterEvent(), GlobalQueue.gameLogicQueue);
				GlobalQueue.Enqueue(new SpawnBlocksEvent(), GlobalQueue.gameLogicQueue);
			}
		}
		// Queued for every direction that reaches the switch except None, whether or not the move
		// was valid.
		GlobalQueue.Enqueue(new OnMatchEndEvent(), GlobalQueue.gameLogicQueue);
	}
}
