/*
 * Reads the first touch each frame and turns a drag on a selectable block into a SwipeEvent on the
 * game logic queue. When a touch begins, a raycast finds the block under the finger and stores it
 * in TopLevelBlock.select. When the touch ends, the drag distance on each axis decides whether it
 * was a swipe and in which direction. Input is ignored while matches are clearing, while a block
 * is swapping into a blank space, or while the enemy is attacking. Start has to find the board and
 * the enemy first, because Update reads both.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour {
    protected string testString = "testString:\n";

    #region field declaration io
    protected float minSwipeDist;
    protected float startTime;
    protected Vector2 startPos;

    internal float swipeDistY;
    internal float swipeDistX;

    protected Ray ray;
    protected RaycastHit hit;

    internal BoardBehavior boardBehavior;
    internal EnemyBehavior enemyBehavior;

    #endregion

    protected bool validSwipe;
    /// <summary>
    /// None marks a touch that ended without a swipe.
    /// </summary>
    public enum SwipeDirection {
        None,
        Up,
        Down,
        Left,
        Right
    }
    public SwipeDirection lastSwipe;
    public float lastSwipeTime;

    #region function declaration

    // Use this for initialization
    protected void Start()
    {
        boardBehavior = GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>();
        enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();

        lastSwipe = SwipeDirection.None;

        validSwipe = false;

        // This is in screen pixels, the unit of touch positions.
        minSwipeDist = 14.0f;
    }

    protected virtual void Update() {
        // if we are clearing matches, do not allow touch events
        if(GameLogicEvent.isClearingMatches) {
            return;
        }

        if (boardBehavior.isSwappingToBlankSpace) {
            return;
        }

        if(enemyBehavior.isAttacking) {
            return;
        }


        if (Input.touchCount > 0) { 
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

            Touch t = Input.touches[0];
            switch (t.phase) {
                case TouchPhase.Began:
                    testString = "Began";
                    
                    // Only objects tagged Block within 1000 units count, and only if canBeSelected
                    // is set. Otherwise the previous select is left unchanged.
                    if (Physics.Raycast(ray, out hit, 1000f)) {
                        if (hit.collider.gameObject.tag == "Block") {
                            TopLevelBlock blockHit = hit.collider.gameObject.GetComponent<TopLevelBlock>(); ;
                            if (blockHit.canBeSelected) {
                                TopLevelBlock.select = hit.collider.gameObject.transform;
                            }
                        }
                    }
                    // Each new touch clears the last direction and records where and when it
                    // began.
                    lastSwipe = SwipeDirection.None;
                    lastSwipeTime = 0;
                    startPos = t.position;
                    startTime = Time.time;
                    break;
                case TouchPhase.Moved:
                    testString = "Moved";

                    break;

                case TouchPhase.Ended:
                    testString = "Ended";
                    // Each distance is the absolute difference on one axis. The sign comes later,
                    // from the raw positions.
                    swipeDistY = (new Vector3(0.0f, t.position.y, 0.0f) - new Vector3(0.0f, startPos.y, 0.0f)).magnitude;
                    swipeDistX = (new Vector3(0.0f, t.position.x, 0.0f) - new Vector3(0.0f, startPos.x, 0.0f)).magnitude;
                    validSwipe = false;

                    // A swipe needs more than minSwipeDist on either axis and a selected block.
                    if ((swipeDistY > minSwipeDist || swipeDistX > minSwipeDist) && TopLevelBlock.select != null) {
                        validSwipe = true;
                        TopLevelBlock blockPosition = TopLevelBlock.select.gameObject.GetComponent<TopLevelBlock>();
                        // The longer axis wins. Going from (100,100) to (130,90) gives X 30 and Y
                        // 10, so the swipe is horizontal, and the positive X change makes it
                        // Right. Equal distances match neither branch and leave lastSwipe as None.
                        if (swipeDistY > swipeDistX) {
                            this.testString += " VERTICAL SWIPE!";
                            // Mathf.Sign returns 1 for zero, but here the Y change is nonzero
                            // because swipeDistY is greater than swipeDistX.
                            float dir = Mathf.Sign(t.position.y - startPos.y);
                            if (dir > 0) {
                                this.lastSwipe = SwipeDirection.Up;
                                GlobalQueue.Enqueue(new SwipeEvent(this.lastSwipe, blockPosition.boardPosn), GlobalQueue.gameLogicQueue);
                            }
                            else if (dir < 0) {
                                this.lastSwipe = SwipeDirection.Down;
                                GlobalQueue.Enqueue(new SwipeEvent(this.lastSwipe, blockPosition.boardPosn), GlobalQueue.gameLogicQueue);
                            }
                            this.lastSwipeTime = Time.time;
                        }

                        if (swipeDistY < swipeDistX) {
                            this.testString += " HORIZONTAL SWIPE!";
                            float dir = Mathf.Sign(t.position.x - startPos.x);
                            if (dir > 0) {
                                this.lastSwipe = SwipeDirection.Right;
                                GlobalQueue.Enqueue(new SwipeEvent(this.lastSwipe, blockPosition.boardPosn), GlobalQueue.gameLogicQueue);
                            }
                            else if (dir < 0) {
                                this.lastSwipe = SwipeDirection.Left;
                                GlobalQueue.Enqueue(new SwipeEvent(this.lastSwipe, blockPosition.boardPosn), GlobalQueue.gameLogicQueue);
                            }
                            this.lastSwipeTime = Time.time;
                        }
                    }

                    // Without a recorded direction the selection is cleared, so a tap or a short
                    // drag leaves no block selected for the next touch.
                    if (lastSwipe == SwipeDirection.None)
                    {
                        TopLevelBlock.select = null;
                        // so we only select once
                    }
                    break;
            }
        }
    }
    #endregion
}
