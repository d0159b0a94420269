/*
 * Defines the base for every board block. It holds shared static state: the board array, the board
 * component, and the current selection pair select and moveTo. Per-block logic covers hover and
 * selection scaling, mouse picking of a block and an adjacent target, and the helpers the gravity
 * passes call to compute and animate new positions. Matched blocks shake for a second, free their
 * board cell and return to the pool. Subclasses supply OnMatch, which runs after game logic
 * settles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class TopLevelBlock : MonoBehaviour {

    protected static bool isPlayingBlockFallingSound = false;
    public Vector2 boardPosn;
    [SerializeField]
    internal bool canBeHovered;
    [SerializeField]
    internal bool canBeSelected;
    [SerializeField]
    internal bool canBeMoveTo;
    public StaticVariables.BlockColor col;
    protected bool isBeingHovered;
    internal bool isBeingCleared;
    /// <summary>
    /// These static fields are shared by all blocks and are set again by every block's Start.
    /// </summary>
    protected static Transform[,] mainBoard;
    internal GameObject parent;
    public static Transform select;
	public static Transform moveTo;
    internal static BoardBehavior boardBehavior ;
    protected Vector2 endMousePos;
    internal GameObject specialClearEffect;
    public static bool canClick;
    protected Vector3 blockDefScale   = new Vector3(0.8f, 0.8f, 0.8f);
    protected Vector3 blockHoverScale = new Vector3(1.0f, 1.0f, 1.0f);
    protected Vector3 blockSelectedScale = new Vector3(1.1f, 1.1f, 1.1f);
    /// <summary>
    /// Swipe limits are derived from the screen width when the block is constructed.
    /// </summary>
    protected float maxSwipeDist = Screen.width / 3;
    protected float minSwipeDist = Screen.width / 40;
    private float checkIfGhostBlockTimer;
	protected static EnemyBehavior  enemyBehavior;


    protected virtual void Start()    {
        canBeHovered    = true;
        canBeMoveTo     = true;
        canBeSelected   = true;

        if (specialClearEffect == null) {
            specialClearEffect = Instantiate(Resources.Load("Prefabs/Particles/Combo_Connections"), new Vector3(-2, -2, -2), Quaternion.identity) as GameObject;
            specialClearEffect.SetActive(false);
        }

        checkIfGhostBlockTimer = Time.time;

        // Each new block turns clicking off again.
        canClick = false;

        if ( parent == null){
            Debug.Log ("this block's parent is originally null!", this.gameObject);
            parent = GameObject.FindGameObjectWithTag("GameController");
        }

        boardBehavior   = parent.GetComponent<BoardBehavior>();
        mainBoard       = boardBehavior.mainBoard;
		enemyBehavior = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior>();

        float scale = GamePlayGUIPlacement.blockScale;
        blockDefScale *= scale;
        blockHoverScale *= scale;
        blockSelectedScale *= scale;
    }

    protected virtual void Update() {
        // The check applies only within the window from 4 to 5 seconds after Start. A block still
        // above the board then is treated as stuck and returned to the pool.
        if (Time.time - checkIfGhostBlockTimer > 4 && Time.time - checkIfGhostBlockTimer < 5 && boardPosn.y >= boardBehavior.boardHeight)
        {
            MyPoolManager.Despawn(gameObject, "cube");
            Debug.Log("Block despawned itself at " + boardPosn + "because it's stuck at the top");}

        // Blocks at or above boardHeight are waiting to fall in, so they stay invisible.
        if (boardPosn.y >= boardBehavior.boardHeight)
        {
            gameObject.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<Renderer>().enabled = true;
        }

        // Selection takes priority over hover when choosing the block's scale.
        if (select != null && select == transform && canBeSelected)
        {
            transform.localScale = blockSelectedScale;
        }
        else if (isBeingHovered && canBeHovered)
        {
            transform.localScale = blockHoverScale;
        }
        else
        {
            transform.localScale = blockDefScale;
        }

        if (specialClearEffect) {
            specialClearEffect.transform.position = transform.position - new Vector3(0, 0, transform.localScale.z / 2);
        }
	}

    void OnDisable() {
        if (specialClearEffect != null)
            specialClearEffect.SetActive(false);
    }

    protected virtual void OnMouseEnter()
    {
        // With a selection active, only blocks near the selected one show hover.
        if (select == null) {
            isBeingHovered = true;
            return;
        }

        TopLevelBlock tB = select.gameObject.GetComponent<TopLevelBlock>();
        if (boardBehavior.CheckIfNear(tB,this))
            isBeingHovered = true;
    }
    protected virtual void OnMouseExit()
    {
        isBeingHovered = false;
    }

    protected virtual void OnMouseDown() {

		if (StaticVariables.isMouse == false)
			return;
		if ( GameLogicEvent.isClearingMatches==true){
			return ;
		}
		if ( isBeingCleared ) {
			return ;
		}
		if ( enemyBehavior.isAttacking ) {
			select = null;
			return ;
		}

        // The first click selects this block. A later click on a nearby block sets moveTo, and a
        // click on a distant block clears the selection.
        if (select == null && canBeSelected)
            select = gameObject.transform;

        if (select != transform && moveTo == null &&   select != null)
        {
            if (boardBehavior.CheckIfNear(select.gameObject.GetComponent  <TopLevelBlock>() , this  )  )
			{
				moveTo = gameObject.transform;
			}
			else	{
				select = null;
			}
        }
    }

    internal virtual void MoveIncrementallyDown(float amount ) {

		if ( !gameObject.activeInHierarchy ) {
			return ;
		}

		float targetPos =  boardPosn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset ;

		// The block moves only downward. On the step that would pass the target it is snapped to
		// the target, and the landing sound is queued.
		if ( gameObject.transform.position.y > targetPos ) {

			float posX = gameObject.transform.position.x;
			float posY = gameObject.transform.position.y;
			float posZ = gameObject.transform.position.z;

			Vector3 dst = new Vector3( posX, posY - amount , posZ   );
			gameObject.transform.position = dst;

			if ( gameObject.transform.position.y  < targetPos ) {
				gameObject.transform.position = new Vector3( posX, targetPos , posZ );

                GlobalQueue.Enqueue(new SoundEvent("BlockFallFX"), GlobalQueue.soundQueue);

			}
		}

	}

	/// <summary>
	/// Returns the row the block would land in: its row minus the empty cells below it. A block at
	/// row 5 with two empty cells below returns 3.
	/// </summary>
	internal virtual int CountSpaceBelow(){

		int x = (int)boardPosn.x;
		int y = (int)boardPosn.y;

		int count = 0;

		if (  mainBoard != null	)
		for ( int i = y - 1;	    i>=0;    i--  ){
			   if (  mainBoard[x,i] == null)
				count++;
			}

		return y - count;

	}

    /// <summary>
    /// Returns the column after shifting left past empty columns. At x = 4 with columns 1 and 3
    /// empty, it returns 2.
    /// </summary>
    internal virtual int GetNewXPos(bool[] ifEmptyArray) {
        int x = (int)boardPosn.x;
        int i = 0;
        for (int j = x; j >= 0; j--) {
            if (ifEmptyArray[j]) {
                i++;
            }
        }
        return x - i;
    }


    internal virtual void MoveIncrementallyLeft(float amount) {

        float targetPos = boardPosn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset;

        // The block moves left by amount and is clamped at the target so it never overshoots.
        if (Mathf.Abs(gameObject.transform.position.x - targetPos) > .0001f)   {
            float posX = gameObject.transform.position.x;
            float posY = gameObject.transform.position.y;
            float posZ = gameObject.transform.position.z;

            Vector3 dst = new Vector3(posX - amount, posY, posZ);
            gameObject.transform.position = dst;
            if (gameObject.transform.position.x < targetPos) {
                gameObject.transform.position = new Vector3(targetPos, posY, posZ);
            }
        }
    }

    public virtual void CheckForPowerupEventRun()  {
		StartCoroutine ( CheckForPowerupEventCoroutine() );
    }

    /// <summary>
    /// The coroutine waits until game logic is idle, then runs the subclass's match behavior to
    /// completion.
    /// </summary>
    protected virtual IEnumerator CheckForPowerupEventCoroutine() {
        int waitCount = 2000;
        while (GameLogicEvent.isDoingGameLogic == true)   {
            waitCount--;
            yield return null;
            if (waitCount < 0) { }
        }

        yield return StartCoroutine(OnMatch());
    }

    /// <summary>
    /// The flag is held for 0.4 seconds so overlapping falls play the sound only once in that
    /// window.
    /// </summary>
    internal static IEnumerator BlockFallingSound()    {

        if (isPlayingBlockFallingSound)
            yield break;

        isPlayingBlockFallingSound = true;
        yield return new WaitForSeconds(0.4f);
        isPlayingBlockFallingSound = false;
    }

    protected void SelectedBlockEffects()
    {//for any effects for when a block is selected
        
    }

    protected bool IsAdjacentToSelect()
    {//is the block adjacent to the block on select.
        if (select == null)
            return false;

        TopLevelBlock tb = select.GetComponent<TopLevelBlock>();
        int relativeX = (int)(this.boardPosn.x - tb.boardPosn.x);
        int relativeY = (int)(boardPosn.y - tb.boardPosn.y);

        bool inRangeX = relativeX >= -1 && relativeX <= 1 && relativeY == 0;
        bool inRangeY = relativeY >= -1 && relativeY <= 1 && relativeX == 0;

        // if it's in range on only one axis, then it passes
        return inRangeX ^ inRangeY;
    }

    internal virtual IEnumerator RunDestroyRoutine() {

        isBeingCleared = true;

        GlobalQueue.Enqueue(new SoundEvent("BlockClearFX"), GlobalQueue.soundQueue );

        float startX = transform.position.x;
        float startY = transform.position.y;
        float startZ = transform.position.z;

        float clippingFactor = .2f;
        float intensity = .05f;

            float timer = Time.time;

        // The block jitters for one second. Each axis step is zeroed if it would leave a band of
        // plus or minus 0.2 around the start, and z may only move back from startZ. The shake
        // grows by 0.001 per step.
        while ( Time.time - timer <= 1 ) {

			float newX = UnityEngine.Random.Range (-1f * intensity, intensity);
			float newY = UnityEngine.Random.Range (-1f * intensity, intensity);
			float newZ = UnityEngine.Random.Range (-1f * intensity, intensity);

			// A destroyed Unity object compares equal to null, so the routine stops if the block
			// was removed mid-shake.
			if ( this == null ) {
				yield break ;
			}

			float currX = transform.position.x;
			float currY = transform.position.y;
			float currZ = transform.position.z;

			if ( newX + currX > startX + clippingFactor ) {
				newX = 0;
			}
			if ( newX + currX < startX - clippingFactor ) {
				newX = 0;
			}
			if ( newY + currY > startY + clippingFactor) {
				newY = 0;
			}
			if ( newY + currY < startY - clippingFactor) {
				newY = 0;
			}
			if ( newZ + currZ > startZ  ) {
				newZ = 0;
			}
			if ( newZ + currZ < startZ - clippingFactor) {
				newZ = 0;
			}

			Vector3 newPos = new Vector3 (newX , newY , newZ); 
			transform.position += newPos;

            intensity += .001f;

			yield return new WaitForFixedUpdate();

		}

		if ( this == null ) {
			yield break ;
		}

		mainBoard[(int)boardPosn.x , (int)boardPosn.y] = null;

		isBeingCleared = false;
        
        specialClearEffect.SetActive(false);

        // The block is returned to the pool matching its kind, "deadBlock" or "cube".
        if ( gameObject.GetComponent<DeadBlockBehavior>() != null ){
           
            MyPoolManager.Despawn (gameObject, "deadBlock");
        }
        else{
            MyPoolManager.Despawn (gameObject, "cube");
        }
    }
      
    public abstract IEnumerator OnMatch();
}
