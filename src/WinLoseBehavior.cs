/*
 * Ends a level. Once the enemy's health reaches zero it runs the win sequence, and PlayerLose is
 * the matching sequence for losing. Both set gameDone, after which Update locks the board every
 * frame. Winning plays the enemy's death, then either the tutorial ending or, on regular levels,
 * an optional limb-unlock animation followed by the win window and sounds. Both sequences record
 * how many blocks are left. Start decides whether to unlock a limb from
 * StaticVariables.limbsCollected for the current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinLoseBehavior : MonoBehaviour {
    EnemyBehavior enemyBehavior;
    LakBehavior lakBehavior;
    BoardBehavior boardBehavior;

    internal bool shouldUnlockLimb;

    public GameObject winStar;
    public bool gameDone;

	// Use this for initialization
	void Start () {
        //set limb unlock info
        if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Custom)
        {
            shouldUnlockLimb = false;
        }
        else
        {
            // Levels map to limb slots in reverse order: slot 9 minus the level's enum value. The
            // limb is shown only if it has not been collected yet; Custom levels never unlock one.
            shouldUnlockLimb = !StaticVariables.limbsCollected[9 - (int)StaticVariables.currentLevel];
        }
        
        enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        boardBehavior = this.gameObject.GetComponent<BoardBehavior>();
	}

    void Update() {
        // While the game is done, swipes are restricted and all blocks locked every frame, and the
        // health check below is skipped.
        if (gameDone) {
            if (SwipeEvent.swipeNoneRestriction == false)
            {
                SwipeEvent.swipeNoneRestriction = true;
            }
            boardBehavior.RestrictAllBlocks();
            return;
        }
        if(enemyBehavior.health <= 0) {
            // PlayerWin sets gameDone before its first yield, so this starts it only once.
            StartCoroutine(PlayerWin());
        }
    }
    
    internal IEnumerator PlayerWin() {
        gameDone = true;
        // This delay comes before the death animation is triggered.
        yield return new WaitForSeconds(2.3f);
        // set enemy animation to lose
        GameObject.FindGameObjectWithTag("Enemy").GetComponent<Animator>().SetTrigger("Die");
        if (this.boardBehavior is TutBoardBehavior)
        {
            string eventName = "Tutorial complete";
            Dictionary<string, object> eventDict = new Dictionary<string, object>() { { "Time into level (seconds)", this.GetComponent<SpawnBlockAbstract>().levelPlayTime } };
            Mixpanel.SendEvent(eventName, eventDict);
            yield return StartCoroutine(this.gameObject.GetComponent<Tutorial>().WinSequence());
            yield return new WaitForSeconds(2.0f);
            StartCoroutine(this.gameObject.GetComponent<AfterFirstWinSequence>().Init());
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            if(shouldUnlockLimb) {
                yield return StartCoroutine(ShowLimbSequence());
            }

            GameObject blackout = GameObject.Find("Blackout");
            if (blackout != null)
            {
                SpriteRenderer sr = blackout.GetComponent<SpriteRenderer>();
                if (!sr.enabled)
                {
                    sr.enabled = true;
                }
            }
            // Halves game time speed once the win window is requested.
            Time.timeScale = 0.5f;
            GamePlayScript.showWinWindow = true;
            GlobalQueue.Enqueue(new SoundEvent("MenuPopupFX"), GlobalQueue.soundQueue);
            GlobalQueue.Enqueue(new SoundEvent("LevelClearFX"), GlobalQueue.soundQueue);
        }
        // The count is taken after the win sequences, so it reflects the board at the end.
        int numberBlocksLeftOnBoard = boardBehavior.CountBlocksOnBoard();
        GamePlayScript.numBlockLeft = numberBlocksLeftOnBoard;
    }
    
    internal IEnumerator PlayerLose() {
        gameDone = true;
        // A shorter delay than the win sequence before the lose window is shown.
        yield return new WaitForSeconds(0.4f);
        GamePlayScript.showLoseWindow = true;
        GlobalQueue.Enqueue(new SoundEvent("MenuPopupFX"), GlobalQueue.soundQueue);
        int numberBlocksLeftOnBoard = boardBehavior.CountBlocksOnBoard();
        GamePlayScript.numBlockLeft = numberBlocksLeftOnBoard;
        GameObject blackout = GameObject.Find("Blackout");
        if (blackout != null)
        {
            SpriteRenderer sr = blackout.GetComponent<SpriteRenderer>();
            if (!sr.enabled)
            {
                sr.enabled = true;
            }
        }
    }

    IEnumerator ShowLimbSequence() {
        // This is the screen's aspect ratio divided by 16:9: 1 on a 16:9 screen and 0.75 on 4:3.
        // Mathf.Lerp clamps it to 0 to 1, so wider screens get the end values. At 0.75 the end X
        // is 4.5 − 1.7 × 0.75 ≈ 3.23.
        float aspectDelta = ((Screen.width * 1f) / Screen.height) / (16f/9);
        Vector3 startPos = new Vector3(-10f, 0f, -2f);
        Vector3 endPos = new Vector3(Mathf.Lerp(4.5f, 2.8f, aspectDelta), 2f, -2f);

        //instantiate lak far away
        GameObject lak;
		// An existing object named LAK is reused if there is one; otherwise a new one is
		// instantiated and enlarged by 1.656.
		if(!GameObject.Find("LAK")) {
            lak = Instantiate(this.gameObject.GetComponent<ArtHolder>().lak, startPos, Quaternion.identity) as GameObject;
            lak.transform.localScale *= 1.656f;
        }
        else {
            lak = GameObject.Find("LAK");
            lak.transform.position = startPos;
        }

		// Children stay hidden during the slide-in and are shown after it.
		foreach(Transform child in lak.transform) {
            child.gameObject.SetActive(false);
		}

        float t = 0;
        while(t <= 1) {
            Vector3 newPos = Vector3.Lerp(startPos, endPos, t);
            lak.transform.position = newPos;
            // It moves in steps of 0.06 every 0.01666 s, about 17 steps, which takes just under
            // 0.3 s.
            t += 0.06f;
            yield return new WaitForSeconds(0.01666f);
        }

        yield return new WaitForSeconds(0.4f);
        foreach(Transform child in lak.transform) {
            child.gameObject.SetActive(true);
        }
        
        //change sorting layer of limb name
        GameObject.Find("LAKText").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Foreground";

        yield return new WaitForSeconds(0.6f);

        //instantiate star puff and limb right next to ash
        Vector3 starPos = new Vector3(Mathf.Lerp(5f, 9.29f, aspectDelta), Mathf.Lerp(3f, 2.81f, aspectDelta), -0.75f);

        GameObject star = Instantiate(this.winStar, starPos, Quaternion.identity) as GameObject;

        //set limb sprite
        int lvl = 9 - (int)StaticVariables.currentLevel;
        Vector3 limbPos = new Vector3(starPos.x, starPos.y, starPos.z);
        // Uses the same reversed level index as the unlock check in Start.
        GameObject rewardLimb = Instantiate(this.gameObject.GetComponent<ArtHolder>().limbJournalParts[lvl], limbPos, Quaternion.identity) as GameObject;
        //change sorting layer of limb
        rewardLimb.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground";
                
        t = 0;
        Vector3 normStarScale = star.transform.localScale;
        Vector3 normLimbScale = rewardLimb.transform.localScale;
        
        // The star and the limb grow together from zero to their prefab scales.
        while (t <= 1.0)
        {
            Vector3 newStarScale = Vector3.Lerp(new Vector3(0.0f, 0.0f, 0.0f), normStarScale, t);
            Vector3 newLimbScale = Vector3.Lerp(new Vector3(0.0f, 0.0f, 0.0f), normLimbScale, t);
            star.transform.localScale = newStarScale;
            rewardLimb.transform.localScale = newLimbScale;
            t += .07f;
            yield return new WaitForSeconds(0.01666f);
        }
        //wait for player to click
        yield return StartCoroutine(Tutorial.WaitFor(() => Tutorial.WaitForClick()));
        t = 0f;
        // Adds 0.4 to each axis of the star's scale; the limb is then given this same scale.
        Vector3 biggerScale = new Vector3(star.transform.localScale.x + 0.4f, star.transform.localScale.y + 0.4f, star.transform.localScale.z + 0.4f);
        while (t <= 1.0f)
        {
            
            // Each step lerps from the current scale, so the growth eases out. The end scale is
            // set after the loop because the loop can stop short of it.
            Vector3 newScale = Vector3.Lerp(star.transform.localScale, biggerScale, t);
            star.transform.localScale = newScale;
            rewardLimb.transform.localScale = newScale;
            t += .08f;
            yield return new WaitForSeconds(0.01666f);
        }
        star.transform.localScale = biggerScale;
        rewardLimb.transform.localScale = biggerScale;

        t = 0;
        // t only reaches 0.4, but since each step lerps from the current scale, both shrink close
        // to zero before they are hidden.
        while (t <= 0.4f) {
            Vector3 newScale = Vector3.Lerp(star.transform.localScale, new Vector3(0.0f, 0.0f, 0.0f), t);
            star.transform.localScale = newScale;
            rewardLimb.transform.localScale = newScale;
            t += 0.04f;
            yield return new WaitForSeconds(0.01666f);
        }
        
        star.SetActive(false);
        rewardLimb.SetActive(false);
    }
}
