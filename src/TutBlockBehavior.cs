/*
 * Handles mouse input for a tutorial board block: hovering, selecting a block, then choosing an
 * adjacent block to move to. Clicks are ignored while the enemy attacks or matches are being
 * cleared. Start creates the special clear effect if none exists, finds the board and scales the
 * block sizes. OnMatch does nothing for these blocks.
 */
using UnityEngine;
using System;



public class TutBlockBehavior : TopLevelBlock
{

    internal bool isEmptySwipeBlock;
   
    protected override void Start()
    {
        if (specialClearEffect == null)
        {
            // Created only while specialClearEffect is null, placed off to the side and
            // deactivated.
            specialClearEffect = Instantiate(Resources.Load("Prefabs/Particles/Combo_Connections"), new Vector3(-2, -2, -2), Quaternion.identity) as GameObject;
            specialClearEffect.SetActive(false);
        }

        isEmptySwipeBlock = false;
        gameObject.AddComponent<LimbBehavior>();
        canBeHovered = true;
        canBeSelected = true;
        canBeMoveTo = true;

        if (parent == null)
        {
            Debug.Log(MyPoolManager.cubeList.Count);
            Debug.Log("this block's parent is originally null!", this.gameObject);
            //try finding GameController again...
            parent = GameObject.FindGameObjectWithTag("GameController");
        }

        boardBehavior = parent.GetComponent<BoardBehavior>();
        mainBoard = boardBehavior.mainBoard;

        // These scales are multiplied in place, so Start must run once per block.
        blockDefScale *= GamePlayGUIPlacement.blockScale;
        blockHoverScale *= GamePlayGUIPlacement.blockScale;
        blockSelectedScale *= GamePlayGUIPlacement.blockScale;
    }

    protected override void OnMouseEnter()
    {
        if (select == null)
        {//if no select block
            if (canBeHovered)
            {
                isBeingHovered = true;
            }
            return;
        }

        TopLevelBlock b = select.gameObject.GetComponent<TopLevelBlock>();

        // With a block selected, only blocks next to it can be hovered.
        if (boardBehavior.CheckIfNear(b, this))
        {
            if (canBeHovered)
            {
                isBeingHovered = true;
            }
            else
            {
                return;
            }
        }
    }

    protected override void OnMouseExit()
    {
        isBeingHovered = false;
    }

    protected override void OnMouseDown()
    {
        if (!StaticVariables.isMouse)
        {
            return;
        }
        if (enemyBehavior != null && enemyBehavior.isAttacking)
        {
            Debug.Log("can't click: enemy is attacking");
            return;
        }
        if (GameLogicEvent.isClearingMatches)
        {
            Debug.Log("cant click: GameLogicEvent.ClearingMatches");
            return;
        }
        if (isBeingCleared)
        {
            Debug.Log("cant click: blockBehavior.isBeingCleared");
            return;
        }
        // First click selects this block; the check below then skips, because select is this
        // block.
        if (select == null && canBeSelected)
        {
            select = gameObject.transform;
        }

        // Second click: an adjacent block that allows it becomes the move target; any other block
        // cancels the selection.
        if (select != null && select != transform && moveTo == null)
        {
            if (boardBehavior.CheckIfNear(select.gameObject.GetComponent<TopLevelBlock>(), this) && canBeMoveTo)
            {
                moveTo = gameObject.transform;
            }
            else
            {
                select = null;
            }
        }
    }

    public override System.Collections.IEnumerator OnMatch()
    {
        yield break;
    }
}
