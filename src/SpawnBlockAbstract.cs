/*
 * Base for the block spawners: it counts cleared blocks against a goal, animates the limb bar to
 * match, and offers a wait that overrides can run before spawning. Update adds to play time and,
 * once blockClearedCount reaches numBlocksClearedNeeded, queues a SpawnEvent on matchSpawnQueue,
 * wraps the count and animates the bar. When no logic, gravity, spawning, enemy attack or bar
 * movement is in progress, it instead checks the bar's scale against the count. The static flags
 * and list are shared by every spawner, so one spawner's activity holds back another's check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class SpawnBlockAbstract : MonoBehaviour
{

    public float levelPlayTime = 0f;

    protected BoardBehavior _boardBehavior;

    /// <summary>
    /// Cleared blocks counted toward the next spawn; Update wraps it modulo the goal, and some
    /// spawners use it as a budget of blocks to refill.
    /// </summary>
    protected int blockClearedCount;

    /// <summary>
    /// Float, so blockClearedCount / numBlocksClearedNeeded divides as float: 12 / 30 gives 0.4,
    /// not 0.
    /// </summary>
    internal float numBlocksClearedNeeded;

    protected GameObject _limbsBar;
    protected GameObject _limbsBarFill;
    protected Material _limbsBarMat;

    protected bool isMovingLimbBar = false;

    internal bool limitedNumBlocks;

    protected int blocksSpawnedTotal;

    /// <summary>
    /// Static, so shared by every spawner; FillBoardEveryMatch and SpawnNone skip their run while
    /// it is set.
    /// </summary>
    internal static bool isSpawning = false;

    protected float oldBlockClearedCount;

    private Color startCol = new Color(29.0f / 255.0f, 199.0f / 255.0f, 80.0f / 255.0f);//RGB 29, 199, 80
    private Color lightCol = new Color(2.0f / 255.0f, 255.0f / 255.0f, 35.0f / 255.0f);// RGB secondary 2, 255, 35
    private Color darkCol = new Color(35.0f / 255.0f, 186.0f / 255.0f, 15.0f / 255.0f);// RGB secondary 35, 186, 15

    /// <summary>
    /// Used as a counter: each LimbBarFillLerp adds an entry and removes one after its 0.7 s delay,
    /// and the scale check in Update runs only while the list is empty.
    /// </summary>
    internal static List<bool> hasMovingLimbBarStarted = new List<bool>();
    internal static bool hasSpawningStarted = false;


    protected virtual void Start()
    {
        levelPlayTime = 0.0f; // Always initialise!

        isMovingLimbBar = false;
        oldBlockClearedCount = 0;
        isSpawning = false;
        isMovingLimbBar = false;
        _boardBehavior = GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>();

        _limbsBar = GameObject.Find("LimbCountFillParent");
        if (_limbsBar)
        {
            _limbsBarFill = _limbsBar.transform.GetChild(0).gameObject;
            _limbsBarMat = _limbsBarFill.GetComponent<Renderer>().material;
        }

        StartCoroutine(LimbBarFillLerp(0));


    }

    public int GetMatchCount()
    {
        return blockClearedCount;
    }

    /// <summary>
    /// Waits while the first Enemy-tagged object is attacking, then while gravity is on;
    /// hasSpawningStarted stays true throughout.
    /// </summary>
    public virtual IEnumerator SpawnBlockRoutine()//override into specific version
    {
        hasSpawningStarted = true;
        if (GameObject.FindGameObjectWithTag("Enemy") != null)
        {
            while (GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>().isAttacking) //Wait until enemy attack ends
            {
                yield return null;
            }
        }

        while (GravityEvent.isGravityOn)
        {
            yield return null;
        }

        // Updating Tutorial sequence here, since we need to do it BEFORE Spawning
        if (_boardBehavior is TutBoardBehavior) //Hardcode
        {
            Debug.Log("_boardBehavior is tut");
            if (Tutorial.subtitlePointer == 31 && !Tutorial.SequenceList[29])
            {
                Debug.Log("SequenceList[29] = true");
                Tutorial.SequenceList[29] = true;
            }
        }

        hasSpawningStarted = false;//moved so the limbbar buggon doesn't go off
    }



    /// <summary>
    /// Adds num and animates the bar to the new ratio, which is later clamped to 0..1: 20 plus 5
    /// with a goal of 30 gives about 0.83.
    /// </summary>
    public void AddToMatchCount(int num)
    {
        float oldMatchCount = blockClearedCount;
        blockClearedCount += num;
        oldBlockClearedCount = oldMatchCount;
        double startScale = oldBlockClearedCount / numBlocksClearedNeeded;
        double newScale = blockClearedCount / numBlocksClearedNeeded;

        StartCoroutine(LimbBarFillLerp(newScale));
    }

    /// <summary>
    /// Non-virtual, so a subclass that declares its own Update has to call base.Update to keep this
    /// bookkeeping running.
    /// </summary>
    protected void Update()
    {
        levelPlayTime += Time.deltaTime;

        bool updateLimbBar = false;
        if (blockClearedCount >= numBlocksClearedNeeded)
        {
            StartCoroutine(_boardBehavior.StopLoseConditionCheck());
            updateLimbBar = true;
            GlobalQueue.Enqueue(new SpawnEvent(), GlobalQueue.matchSpawnQueue);
            // Reset of the counter: with 30 needed and 32 cleared, 32 % 30 leaves 2, and with
            // exactly 30 it leaves 0. A zero goal would divide by zero here.
            blockClearedCount = blockClearedCount % (int)numBlocksClearedNeeded;
        }

        if (updateLimbBar)
        {


            // After the wrap the bar moves toward the remainder, e.g. 2 of 30 gives about 0.067.
            double newScale = blockClearedCount / numBlocksClearedNeeded;

            StartCoroutine(LimbBarFillLerp(newScale));
        }
        else
        {// Don't ever turn the limbbar on if theres gravity

            GameObject limbBarParent = GameObject.Find("GUILimbCount");

            // The check runs only when everything is idle, so a bar that is still animating is not
            // reported.
            if (!GameLogicEvent.isDoingGameLogic
            && !GameLogicEvent.isClearingMatches
            && !GravityEvent.isGravityOn
            && !isSpawning
            && !isMovingLimbBar
            && (GameObject.FindGameObjectWithTag("Enemy") == null || !GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>().isAttacking)
            && hasMovingLimbBarStarted.Count == 0
            && !hasSpawningStarted
            && limbBarParent != null)
            {

                double limbScale = limbBarParent.transform.FindChild("LimbCountFillParent").localScale.y;
                double realScale = (double)blockClearedCount / (double)numBlocksClearedNeeded;

                if (!Mathf.Approximately((float)limbScale, (float)realScale))
                {
                    Debug.LogError("LimbBar is not correct! Current: " + limbScale + ", Actual: " + realScale);
                }
            }

        }



        if (_boardBehavior == null)
        {
            _boardBehavior = GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>();
            Debug.Log("SBA: Trying to find _boardBehavior");
        }


    }

    /// <summary>
    /// Runs in phases: a delay, a linear scale to endScale while the colour moves to lightCol, a
    /// sine wobble around endScale, then a fade back to startCol. Only one call animates at a time.
    /// </summary>
    protected virtual IEnumerator LimbBarFillLerp(double endScale)
    {
        hasMovingLimbBarStarted.Add(true);

        yield return new WaitForSeconds(0.7f);//So that it doesn't mess up with the timer on losing

        hasMovingLimbBarStarted.RemoveAt(0);

        if (endScale > 1)
            endScale = 1;
        if (endScale < 0)
            endScale = 0;


        GameObject guiLimbCount = GameObject.Find("GUILimbCount");
        if (guiLimbCount != null)
            Tutorial.limbBarInPlay = true;
        if (!Tutorial.limbBarInPlay)
            yield break;

        // A call that comes in while another is moving waits for it, then moves on from there.
        while (isMovingLimbBar)
            yield return null;
        isMovingLimbBar = true;

        double startScale = guiLimbCount.transform.FindChild("LimbCountFillParent").localScale.y;

        double newScale;
        double t = 0.0;
        // t steps by 0.05, so about 20 steps; each WaitForSeconds(.001f) resumes no sooner than
        // the next frame.
        while (t < 1.0f)
        {

            // E.g. from 0.2 to 0.6, t = 0.5 gives 0.2 - (0.2 - 0.6) * 0.5 = 0.4.
            newScale = startScale - ((startScale - endScale) * t);
            t += 0.05;
            _limbsBar.transform.localScale = new Vector3(1, (float)newScale, 1);

            Color newCol = Color.Lerp(startCol, lightCol, (float)t);
            _limbsBarMat.color = newCol;

            yield return new WaitForSeconds(.001f);
        }
        _limbsBar.transform.localScale = new Vector3(1, (float)endScale, 1);
        _limbsBarMat.color = lightCol;

        // A change under 0.001 skips the wobble and the fade, leaving the bar lightCol.
        if (Mathf.Abs((float)(startScale - endScale)) < 0.001f)
        {
            isMovingLimbBar = false;
            yield break;
        }


        t = 0;

        // One sine period of ±0.02 around endScale in 19 steps of 0.34; Color.Lerp clamps t, so
        // the colour is fully darkCol from the third step (t = 1.02).
        while (t < 2 * Mathf.PI)
        {
            t += 0.34;
            newScale = endScale + (.02 * Mathf.Sin((float)t));
            _limbsBar.transform.localScale = new Vector3(1, (float)newScale, 1);

            Color newCol = Color.Lerp(lightCol, darkCol, (float)t);
            _limbsBarMat.color = newCol;

            yield return new WaitForSeconds(.001f);
        }
        _limbsBar.transform.localScale = new Vector3(1, (float)endScale, 1);
        _limbsBarMat.color = darkCol;

        t = 0;
        // Eleven fixed-update steps: adding 0.1 ten times gives 0.9999999999999999, which is still
        // within the bound.
        while (t <= 1f)
        {
            Color newCol = Color.Lerp(darkCol, startCol, (float)t);
            _limbsBarMat.color = newCol;

            t += .1;
            yield return new WaitForFixedUpdate();
        }
        _limbsBarMat.color = startCol;
        isMovingLimbBar = false;
    }


    protected float _barPercentage = 1;


    /// <summary>
    /// Animates the bar to the current ratio, e.g. 4 of 30 gives about 0.133, and records that
    /// count as the old one.
    /// </summary>
    protected void StartLimbBarRoutine()
    {
        _barPercentage = blockClearedCount / numBlocksClearedNeeded;
        StartCoroutine(LimbBarFillLerp(_barPercentage));

        oldBlockClearedCount = blockClearedCount;
    }



}
