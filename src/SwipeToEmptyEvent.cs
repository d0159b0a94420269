/*
 * Moves the block at a cell into an empty left or right neighbour, updating its boardPosn, the
 * shared grid and its world position, then queues both gravity passes and a match check. Other
 * directions move nothing but still clear the static selection.
 */
using UnityEngine;

public class SwipeToEmptyEvent : SwipeEvent
{
  /// <summary>
  /// Component of the moving block, looked up at the start of Run.
  /// </summary>
  TopLevelBlock blockBehavior;
  public SwipeToEmptyEvent(SwipeManager.SwipeDirection direction, Vector2 posn)
  {
    this._direction = direction;
    this._posn = posn;
  }

  /// <summary>
  /// Run expects the origin cell to hold a block; it reads the cell without a null test.
  /// </summary>
  public override void Run()
  {
    //Get the block behavior at the current point
    this.blockBehavior = this._mainBoard[(int)this._posn.x, (int)this._posn.y].gameObject.GetComponent<TopLevelBlock>();

    //Get the positions representing the current block in Unity space
    float blockXPos = this._posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset;
    // Origin world position, computed as in SwapBlocksEvent: cell index times blockScale plus the
    // board offset.
    float blockYPos = this._posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset;

    // Only the tutorial sets _tutBoardBehavior, so SequenceList[23] is marked just there, and only
    // while subtitlePointer is 25.
    if (this._tutBoardBehavior != null && Tutorial.subtitlePointer == 25 && !Tutorial.SequenceList[23])
    {
      Tutorial.SequenceList[23] = true;
    }

    //Get the Unity space offset value
    float blockPosOffset = GamePlayGUIPlacement.blockScale;

    switch (this._direction)
    {
      case SwipeManager.SwipeDirection.Left:
        this.blockBehavior.boardPosn = new Vector2(this._posn.x - 1, this._posn.y);
        // The block's reference moves to the new cell, and the old cell is set to null, leaving a
        // gap for the gravity events queued below.
        this._mainBoard[(int)this._posn.x - 1, (int)this._posn.y] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = null;
        this.blockBehavior.transform.position = new Vector3(blockXPos - blockPosOffset, blockYPos, this.blockBehavior.gameObject.transform.position.z);        //Change board position from origin
        
        //Call Gravity Events
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        // Gravity is queued before the match check; Left and Right queue the same three events.
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
        break;
      case SwipeManager.SwipeDirection.Right:
        this.blockBehavior.boardPosn = new Vector2((int)this._posn.x + 1, (int)this._posn.y);
        this._mainBoard[(int)this._posn.x + 1, (int)this._posn.y] = this._mainBoard[(int)this._posn.x, (int)this._posn.y];
        this._mainBoard[(int)this._posn.x, (int)this._posn.y] = null;
        this.blockBehavior.transform.position = new Vector3(blockXPos + blockPosOffset, blockYPos, this.blockBehavior.gameObject.transform.position.z);        //Change board position from origin

        //Call Gravity Events
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new CheckBoardMatchEvent(), GlobalQueue.gameLogicQueue);
        break;
    }
    // Selection is cleared for any direction, including those with no case here.
    TopLevelBlock.select = null;
    TopLevelBlock.moveTo = null;
  }
}
