/*
 * Exchanges the block at a board cell with its neighbour in the swipe direction, in the shared
 * transform grid, in each block's boardPosn and in world space. It then queues a match check and
 * both gravity passes, and clears the static selection. SwipeEvent queues it only when the
 * neighbour cell is in bounds and holds a block. Run itself checks only the origin cell.
 */
using UnityEngine;

public class SwapBlocksEvent : SwipeEvent
{
  /// <summary>
  /// Component of the swiped block, looked up at the start of Run.
  /// </summary>
  private TopLevelBlock blockBehavior;

  /// <summary>
  /// Stores the direction and grid coordinate; posn components are cast to int on each access, so
  /// any fraction is truncated.
  /// </summary>
  public SwapBlocksEvent(SwipeManager.SwipeDirection direction, Vector2 posn)
  {
    this._direction = direction;
    this._posn = posn;
  }

  public override void Run()
  {
    // Nothing is moved if the origin cell is empty by the time the event runs, and the steps below
    // assume it holds a block.
    if (this._mainBoard[(int)this._posn.x, (int)this._posn.y] == null)
    {
      return;
    }

    //Get the block behavior at the current point
    this.blockBehavior = this._mainBoard[(int)this._posn.x, (int)this._posn.y].gameObject.GetComponent<TopLevelBlock>();

    //Get the positions representing the current block in Unity space
    float blockXPos = this._posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset;
    // Origin world position is cell index times blockScale plus the board offset; with blockScale
    // 1.5 and blockYOffset -2, row 4 gives 4 * 1.5 - 2 = 4.
    float blockYPos = this._posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset;
    // One cell's size in world units, used to place the swiped block next to the origin.
    float blockPosOffset = GamePlayGUIPlacement.blockScale;

    switch (this._direction)
    {
      // Each case follows the same order: set both blocks' boardPosn, swap the grid entries, then
      // move both transforms. The neighbour's component must be fetched before the swap, because
      // afterwards that index holds the swiped block.
      case SwipeManager.SwipeDirection.Left:
        this.blockBehavior.boardPosn = new Vector2(this._posn.x - 1, this._posn.y);
        this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y].gameObject.GetComponent<TopLevelBlock>().boardPosn = new Vector2(this._posn.x, this._posn.y);
        Transform buffer = this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y];
        // Swap through buffer; for a Left swipe at (3,4), the swiped block ends up at [2,4] and
        // the neighbour at [3,4].
        this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = buffer;
        // After the swap, [x,y] holds the neighbour, so it takes the origin world position, and
        // the swiped block is placed one cell to the left.
        this._mainBoard[(int)this._posn.x, (int)this._posn.y].position = new Vector3(blockXPos, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y].position = new Vector3(blockXPos - blockPosOffset, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        break;

      case SwipeManager.SwipeDirection.Right:
        // Mirror of Left with +1 on x; the same order of steps applies.
        this.blockBehavior.boardPosn = new Vector2(this._posn.x + 1, this._posn.y);
        this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y].gameObject.GetComponent<TopLevelBlock>().boardPosn = new Vector2((int)this._posn.x, (int)this._posn.y);
        buffer = this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = buffer;

        this._mainBoard[(int)this._posn.x, (int)this._posn.y].position = new Vector3(blockXPos, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y].position = new Vector3(blockXPos + blockPosOffset, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        break;

      case SwipeManager.SwipeDirection.Up:
        // Up moves the swiped block to row y + 1, matching the + blockPosOffset on the world y
        // below.
        this.blockBehavior.boardPosn = new Vector2((int)this._posn.x, (int)this._posn.y + 1);
        this._mainBoard[(int)this._posn.x, (int)this._posn.y + 1].gameObject.GetComponent<TopLevelBlock>().boardPosn = new Vector2((int)this._posn.x, (int)this._posn.y);
        buffer = this._mainBoard[(int)this._posn.x, (int)this._posn.y + 1];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y + 1] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = buffer;

        this._mainBoard[(int)this._posn.x, (int)this._posn.y].position = new Vector3(blockXPos, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        this._mainBoard[(int)this._posn.x, (int)this._posn.y + 1].position = new Vector3(blockXPos, blockYPos + blockPosOffset, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        break;

      case SwipeManager.SwipeDirection.Down:
        // Down moves the swiped block to row y - 1; SwipeEvent throws instead of queueing this
        // when that cell is empty.
        this.blockBehavior.boardPosn = new Vector2((int)this._posn.x, (int)this._posn.y - 1);
        this._mainBoard[(int)this._posn.x, (int)this._posn.y - 1].gameObject.GetComponent<TopLevelBlock>().boardPosn = new Vector2((int)this._posn.x, (int)this._posn.y);
        buffer = this._mainBoard[(int)this._posn.x, (int)this._posn.y - 1];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y - 1] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = buffer;

        this._mainBoard[(int)this._posn.x, (int)this._posn.y].position = new Vector3(blockXPos, blockYPos, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        this._mainBoard[(int)this._posn.x, (int)this._posn.y - 1].position = new Vector3(blockXPos, blockYPos - blockPosOffset, this._mainBoard[(int)this._posn.x, (int)this._posn.y].position.z);
        break;
    }

    //After the swap, check match, gravity again, etc.
    GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
    // Queued after the grid is updated, so the match check and gravity passes see the new layout;
    // matching goes to gameLogicQueue and gravity to gravityQueue.
    GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
    GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);

    // Both static selection fields are reset after every completed swap.
    TopLevelBlock.select = null;
    TopLevelBlock.moveTo = null;
  }
}
