/*
 * Turns one swipe on a board cell into queued work. After the pause and tutorial direction checks,
 * it queues a SwipeToEmptyEvent for an empty left or right neighbour or a SwapBlocksEvent for an
 * occupied neighbour, then queues the follow-up events. The two subclasses reuse the stored
 * direction and position and override Run with the actual move. The static restriction flags are
 * shared by all swipe events.
 */
using UnityEngine;

public class SwipeEvent : GameLogicEvent
{
  protected SwipeManager.SwipeDirection _direction;
  protected Vector2 _posn;
  /// <summary>
  /// Restriction flags apply to every swipe while set: the Right and Down flags reject all other
  /// directions, while the None flag only clears the selection and lets the swipe continue.
  /// </summary>
  internal static bool swipeRightRestriction = false;
  internal static bool swipeDownRestriction;
  internal static bool swipeNoneRestriction;

  public SwipeEvent(SwipeManager.SwipeDirection direction, Vector2 posn)
  {
    this._direction = direction;
    this._posn = posn;
  }

  /// <summary>
  /// Parameterless constructor lets subclasses set _direction and _posn themselves.
  /// </summary>
  public SwipeEvent() { }

  public override void Run()
  {
    bool swapped = false;

    //To prevent exceptions
    if (GamePlayScript.showPauseWindow)
    {
      // While paused, the swipe is dropped and nothing is queued, not even OnMatchEndEvent.
      TopLevelBlock.select = null;
      return;
    }

    // Example: with swipeRightRestriction set, a Left swipe logs and returns before any event is
    // queued.
    if (swipeRightRestriction && this._direction != SwipeManager.SwipeDirection.Right)
    {
      Debug.Log("Wrong swipe direction: Must swipe right");
      TopLevelBlock.select = null;
      return;
    }

    if (swipeDownRestriction && this._direction != SwipeManager.SwipeDirection.Down)
    {
      Debug.Log("Wrong swipe direction: Must swipe down");
      TopLevelBlock.select = null;
      return;
    }

    if (swipeNoneRestriction)
    {
      TopLevelBlock.select = null;
    }

    switch (this._direction)
    {
      // None returns here, so OnMatchEndEvent is skipped as well.
      case SwipeManager.SwipeDirection.None:
        return;
      case SwipeManager.SwipeDirection.Left:
        //If after swiping the block is still on the board
        if (this._posn.x > 0)
        {
          //If the location to swap is empty
          if (this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y] == null)
          {
            // Both branches set swapped, so any in-bounds horizontal swipe counts as a swap.
            swapped = true;
            GlobalQueue.Enqueue(new SwipeToEmptyEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
          else
          {
            swapped = true;
            GlobalQueue.Enqueue(new SwapBlocksEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
        }
        break;
      // x + 1 must be a valid column; at x = 6 on a board 7 wide, 7 < 7 fails and nothing is
      // queued.
      case SwipeManager.SwipeDirection.Right:
        //If after swiping the block is still on the board
        if (this._posn.x + 1 < this._boardBehavior.boardWidth)
        {
          //If the location to swap is empty
          if (this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y] == null)
          {
            swapped = true;
            GlobalQueue.Enqueue(new SwipeToEmptyEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
          else
          {
            swapped = true;
            GlobalQueue.Enqueue(new SwapBlocksEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
        }
        break;
      // Up into an empty cell queues nothing and leaves swapped false.
      case SwipeManager.SwipeDirection.Up:
        //If after swiping the block is still on the board
        if (this._posn.y + 1 < this._boardBehavior.boardHeight)
        {
          //If the location to swap is empty
          if (this._mainBoard[(int)this._posn.x, (int)this._posn.y + 1] == null)
          {
          }
          else
          {
            swapped = true;
            GlobalQueue.Enqueue(new SwapBlocksEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
        }
        break;
      case SwipeManager.SwipeDirection.Down:
        //If after swiping the block is still on the board
        if (this._posn.y > 0)
        {
          //If the location to swap is empty
          if (this._mainBoard[(int)this._posn.x, (int)this._posn.y - 1] == null)
          {
            // Down into an empty cell throws; a block is expected never to have a gap below it.
            throw new System.Exception("There's null below a block when swiping");
          }
          else
          {
            swapped = true;
            GlobalQueue.Enqueue(new SwapBlocksEvent(this._direction, this._posn), GlobalQueue.gameLogicQueue);
          }
        }
        break;
    }

    if (swapped)
    {
      // Counted when the swap is queued, before the swap event itself runs.
      GamePlayScript.numTotalSwaps++;
      GlobalQueue.Enqueue(new CheckForResultOfSwapEvent(), GlobalQueue.gameLogicQueue);
      GlobalQueue.Enqueue(new SoundEvent("BlockSwapFX"), GlobalQueue.soundQueue);

      // Tutorial boards queue only the enemy counter decrement, and only while an enemy is
      // available. Other boards also queue a lose check before the decrement and block spawning
      // after it.
      if (this._boardBehavior is TutBoardBehavior)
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
    // Queued for every swipe that passes the early returns, whether or not a swap happened.
    GlobalQueue.Enqueue(new OnMatchEndEvent(), GlobalQueue.gameLogicQueue);
  }
}
