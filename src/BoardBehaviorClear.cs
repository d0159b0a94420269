using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static StaticVariables;

// The clearing half of the board: matched blocks are cleared, their limbs thrown at the enemy as damage and
// combos, power-ups in a match do their effect, and the cleared count feeds the refill.
public partial class BoardBehavior
{
    protected virtual void Update()
    {
        // Two clicks on neighbouring blocks move them as a swipe from the first towards the second does.
        if (TopLevelBlock.select != null && TopLevelBlock.moveTo != null)
        {
            Vector2 from = TopLevelBlock.select.GetComponent<TopLevelBlock>().boardPosn;
            Vector2 to = TopLevelBlock.moveTo.GetComponent<TopLevelBlock>().boardPosn;
            SwipeManager.SwipeDirection dir = to.x > from.x ? SwipeManager.SwipeDirection.Right
                : to.x < from.x ? SwipeManager.SwipeDirection.Left
                : to.y > from.y ? SwipeManager.SwipeDirection.Up : SwipeManager.SwipeDirection.Down;
            TopLevelBlock.moveTo = null;
            GlobalQueue.Enqueue(new SwipeEvent(dir, from), GlobalQueue.gameLogicQueue);
        }
    }

    /// <summary>
    /// Clears every match in CheckBoardMatchEvent.clearMatchList: each match is one combo, its blocks' limbs
    /// hit the enemy; then the blocks that power-ups added attack too, and gravity brings the next check.
    /// </summary>
    protected virtual IEnumerator ClearMatch()
    {
        // A newer match check empties the list when it is queued; that check clears the board in its turn. A clear
        // that waited while another ran leaves the board to that one.
        List<List<TopLevelBlock>> matches = CheckBoardMatchEvent.clearMatchList;
        if (matches.Count == 0 || GameLogicEvent.isClearingMatches)
        {
            yield break;
        }
        GameLogicEvent.isClearingMatches = true;

        lak = GameObject.Find("LAK");
        lakBehavior = lak != null ? lak.GetComponent<LakBehavior>() : null;
        if (lakBehavior != null)
        {
            ClearMatchLakAnimation();
        }

        // Power-ups in a match do their effect once this game logic step is over.
        foreach (List<TopLevelBlock> match in matches)
            foreach (TopLevelBlock block in match)
                new CheckForPowerupEvent(block).Run();

        int blocksCleared = 0;
        foreach (List<TopLevelBlock> match in matches)
        {
            numMatchesClearing++;
            GamePlayScript.numTotalMatches++;
            blocksCleared += match.Count;
            yield return StartCoroutine(AttackWith(match));
        }

        // The blocks the power-ups added attack as well.
        List<TopLevelBlock> added = addToClearMatchList.FindAll(block => block != null && !block.isBeingCleared);
        addToClearMatchList.Clear();
        if (added.Count > 0)
        {
            blocksCleared += added.Count;
            yield return StartCoroutine(AttackWith(added));
        }

        spawnBlockAbstract.AddToMatchCount(blocksCleared);
        GamePlayScript.numBlockClear += blocksCleared;

        // RunDestroyRoutine shakes a block for a second before it leaves the grid.
        yield return new WaitForSeconds(1.1f);
        GameLogicEvent.isClearingMatches = false;
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
    }

    /// <summary>
    /// Clears the blocks and throws their limbs at the enemy as one combo.
    /// </summary>
    IEnumerator AttackWith(List<TopLevelBlock> blocks)
    {
        foreach (TopLevelBlock block in blocks)
        {
            battleController.lastCombo.Add(block.GetComponent<LimbBehavior>().limb);
            StartCoroutine(block.RunDestroyRoutine());
            StartCoroutine(MyPoolManager.PlayBlockEffect(block.transform.position, "blockClearEffect"));
        }

        int damage = battleController.OnMatch();
        if (battleController.comboNameString != string.Empty)
        {
            GlobalQueue.Enqueue(new SoundEvent("ComboFX"), GlobalQueue.soundQueue);
            gameObject.GetComponent<SpawnThrownLimb>().ThrowComboAcrossScreen(battleController.comboNameString);
        }
        else
        {
            GlobalQueue.Enqueue(new SoundEvent("MatchFX"), GlobalQueue.soundQueue);
        }
        StartCoroutine(PlayVOSoundMatch(blocks.Count));

        List<LimbType> thrown = new List<LimbType>(ClearMatchesEvent.throwLimbList);
        ClearMatchesEvent.throwLimbList.Clear();
        isThrowingLimbs = true;
        yield return StartCoroutine(ThrowLimbs(thrown, damage / (float)thrown.Count));
        isThrowingLimbs = false;
    }

    /// <summary>
    /// Runs the tutorial events queued since the last frame; the first swipe of the lesson satisfies step 10.
    /// </summary>
    protected void CheckIfSatisfiedEvent()
    {
        foreach (GameEvent tutorialEvent in GlobalQueue.tutorialQueue.ToArray())
        {
            tutorialEvent.Run();
            if (tutorialEvent is SwipeLeftEvent || tutorialEvent is SwipeRightEvent)
            {
                Tutorial.SequenceList[10] = true;
            }
        }
        GlobalQueue.tutorialQueue.Clear();
    }
}
