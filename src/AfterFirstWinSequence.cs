/*
 * Plays a scripted tutorial sequence in stages chosen by the static currentPart, which outlives
 * this component, so each scene that loads it resumes at the stored stage. Start measures the
 * screen's aspect against 16:9 and launches Init. Half a second later Init gathers the speech
 * bubble, subtitle and LAK objects and starts the coroutine for the current part. Each part moves
 * currentPart on when it finishes: Part1 to Part2, Part2 to Part3, Part3 back to Part0. Part0,
 * Part4 and Part5 start nothing. Part1 needs a Tutorial component on the same object and Part2 a
 * LimbJounalScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AfterFirstWinSequence : MonoBehaviour
{
    public GameObject winStar, lak;
    /// <summary>
    /// Progress text that each part overwrites as it completes; Start resets it to the
    /// part-one-incomplete text.
    /// </summary>
    public string Mixpanel_tutorialPartCompleted;
    /// <summary>
    /// Becomes true only at the end of part two; Start resets it to false.
    /// </summary>
    public bool TutorialComplete;
    /// <summary>
    /// Static, so the stage survives scene loads and is shared by every instance; each part
    /// coroutine writes the next stage.
    /// </summary>
    internal static TutPart currentPart = TutPart.Part0;
    private ArtHolder artHolder;
    private Tutorial tut;
    private GameObject spBubble;
    private TextMesh subtitle;
    private UnityEngine.UI.Text subTitleText;
    /// <summary>
    /// Screen aspect divided by 16:9, used as the t of the Lerps in the parts so layouts slide
    /// between a narrow-screen position and a 16:9 one.
    /// </summary>
    private float aspectDelta;
    Dictionary<string, object> dict = new Dictionary<string, object>();

    public enum TutPart
    {
        Part0,
        Part1,
        Part2,
        Part3,
        Part4,
        Part5
    }

    // Use this for initialization
    void Start()
    {
        TutorialComplete = false;
        Mixpanel_tutorialPartCompleted = "Tutorial part 1 incomplete";
        artHolder = gameObject.GetComponent<ArtHolder>();
        StartCoroutine(Init());

        // Example: 1024x768 gives 1.333 / 1.778 = 0.75 and 1920x1080 gives 1.0. Vector3.Lerp
        // clamps t, so screens wider than 16:9 use the 16:9 end values. Setting this after
        // StartCoroutine works because Init yields before any part reads it.
        aspectDelta = (Screen.width * 1.0f / Screen.height) / (16.0f / 9.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    internal IEnumerator Init()
    {
        // Because of this delay, the parts start after the Start methods of objects already in the
        // scene have run.
        yield return new WaitForSeconds(.5f);

        // Part1 reuses the objects the Tutorial component already holds; Part2 only needs LAK and
        // finds it by name; Part3 uses none of these fields.
        if (currentPart == TutPart.Part1)
        {
            tut = gameObject.GetComponent<Tutorial>();
            spBubble = tut.spBubble;
            subtitle = tut.subtitle;
            subTitleText = tut.subTitleText;
            lak = tut.lak;
        }
        else if (currentPart == TutPart.Part2)
        {
            lak = GameObject.Find("LAK");
        }

        switch (currentPart)
        {
            case TutPart.Part0:
                break;

            case TutPart.Part1:
                StartCoroutine(StartPart1());
                break;

            case TutPart.Part2:
                StartCoroutine(StartPart2());
                break;

            case TutPart.Part3:
                StartCoroutine(StartPart3());
                break;
        }
    }


    private IEnumerator StartPart1()
    {
        // Below 0.9 (4:3 gives 0.75) the subtitle switches to the 4x3 font, and its material with
        // it, so the TextMesh renders with that font's texture.
        if (aspectDelta < 0.9f)
        {
            Font ft = (Font)Resources.Load("Art Assets/Fonts/Another_ 4x3 (1)");
            subtitle.font = ft;
            subtitle.GetComponent<Renderer>().material = ft.material;
        }

        // At aspectDelta 0.75 the x is 6 + (0.878 - 6) * 0.75 ≈ 2.16, three quarters of the way to
        // the 16:9 spot.
        Vector3 lakPos1 = Vector3.Lerp(new Vector3(6, 3.6f, -.4451f), new Vector3(.87804f, 1.5942f, -.4451f), aspectDelta);
        lak.transform.position = lakPos1;
        lak.transform.localEulerAngles = new Vector3(0, 0, 0);
        Vector3 lakScale = lak.transform.localScale;
        // Negating x mirrors LAK horizontally; normLakScale is read after the flip, so the shrink
        // below keeps the mirror.
        lak.transform.localScale = new Vector3(lakScale.x * -1, lakScale.y, lakScale.z);
        lak.GetComponent<Renderer>().sortingOrder = 45;
        Vector3 normLakScale = lak.transform.localScale;
        // Narrower screens get a smaller LAK: at 0.75 the scale is 0.4 + 0.6 * 0.75 = 0.85 of
        // normal.
        lak.transform.localScale = Vector3.Lerp(normLakScale * 0.4f, normLakScale, aspectDelta);

        Vector3 spBubPos1 = Vector3.Lerp(new Vector3(6.5f, 4.95f, 0), new Vector3(4.84868f, 3.6913f, -2), aspectDelta);
        spBubble.transform.position = spBubPos1;
        spBubble.GetComponent<Renderer>().sortingOrder = 46;
        Vector3 bubScale = spBubble.transform.localScale;
        // Multiplying x by -0.8 both mirrors the bubble and narrows it to 80%.
        spBubble.transform.localScale = new Vector3(bubScale.x * -0.8f, bubScale.y, bubScale.z);
        Vector3 textPos1 = Vector3.Lerp(new Vector3(5.5f, 5.95f, 0), new Vector3(3.4525f, 5.0313f, -2), aspectDelta);
        subtitle.gameObject.transform.position = textPos1;
        // One above the bubble, so the text draws over it.
        subtitle.GetComponent<Renderer>().sortingOrder = spBubble.GetComponent<Renderer>().sortingOrder + 1;

        // Puts the UI text canvas at the same world point as the TextMesh subtitle.
        tut.PositionSubtitleTextCanvas(new Vector3(0, 0, 0), textPos1, subTitleText.gameObject.GetComponent<RectTransform>().sizeDelta);

        subtitle.text = "Look! We got \na body part back!";
        subTitleText.text = "Look! We got a body part back!";
        // LAK, the bubble and both texts are shown only after their positions and texts are set.
        yield return new WaitForSeconds(1.9f);
        lak.SetActive(true);
        spBubble.SetActive(true);
        subtitle.gameObject.SetActive(true);
        subTitleText.gameObject.SetActive(true);

        // The star sits at 23% of the border height; its x slides from 90% of the border width on
        // narrow screens to 45% at 16:9.
        Vector3 starPos = Vector3.Lerp(new Vector3(tut.borderSize.x * .9f, tut.borderSize.y * .23f, -0.75f), new Vector3(tut.borderSize.x * .45f, tut.borderSize.y * .23f, -0.75f), aspectDelta);
        GameObject star = Instantiate(winStar, starPos, Quaternion.identity) as GameObject;
        // The index counts down as the level rises: level 9 maps to entry 0, level 8 to entry 1.
        int lvl = 9 - ((int)StaticVariables.currentLevel);
        Vector3 limbPos = new Vector3(starPos.x, starPos.y, starPos.z);
        GameObject rewardLimb = Instantiate(artHolder.limbJournalParts[lvl], limbPos, Quaternion.identity) as GameObject;
        rewardLimb.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground";
        float t = 0;
        Vector3 normStarScale = star.transform.localScale;
        Vector3 normLimbScale = rewardLimb.transform.localScale;
        // Grows star and limb from zero. t runs 0, 0.07, …, 0.98: fifteen steps about 1/60 s
        // apart, ending near 98% of full scale.
        while (t <= 1)
        {
            Vector3 newStarScale = Vector3.Lerp(new Vector3(0, 0, 0), normStarScale, t);
            Vector3 newLimbScale = Vector3.Lerp(new Vector3(0, 0, 0), normLimbScale, t);
            star.transform.localScale = newStarScale;
            rewardLimb.transform.localScale = newLimbScale;
            t += 0.07f;
            yield return new WaitForSeconds(0.01666f);
        }

        // Blocks until the player clicks.
        yield return StartCoroutine(Tutorial.WaitFor(new Tutorial.ContinueText(() =>
        {
            return Tutorial.WaitForClick();
        })));

        Mixpanel_tutorialPartCompleted = "Tutorial part 1 complete";

        // Set before showFirstTutWinWindow is raised below, so whatever follows that window
        // already sees Part2.
        currentPart = TutPart.Part2;

        t = 0;
        // Adds 0.4 to every axis of the star's current scale; from here on the limb takes the
        // star's scale, not its own.
        Vector3 biggerScale = new Vector3(star.transform.localScale.x + .4f, star.transform.localScale.y + .4f, star.transform.localScale.z + .4f);
        // Each step lerps from the current scale, so the growth eases out and only nears the
        // target; the lines after the loop snap to it.
        while (t <= 1)
        {
            Vector3 newScale = Vector3.Lerp(star.transform.localScale, biggerScale, t);
            star.transform.localScale = newScale;
            rewardLimb.transform.localScale = newScale;
            t += 0.08f;
            yield return new WaitForSeconds(0.01666f);
        }
        star.transform.localScale = biggerScale;
        rewardLimb.transform.localScale = biggerScale;

        GamePlayScript.showFirstTutWinWindow = true;

        t = 0;
        // Shrinks toward zero, again easing from the current scale. t stops at 0.4, so the scale
        // never reaches zero and the objects are deactivated instead.
        while (t <= 0.4f)
        {
            Vector3 newScale = Vector3.Lerp(star.transform.localScale, new Vector3(0, 0, 0), t);
            star.transform.localScale = newScale;
            rewardLimb.transform.localScale = newScale;
            t += 0.04f;
            yield return new WaitForSeconds(0.01666f);
        }

        star.SetActive(false);
        rewardLimb.SetActive(false);

        subtitle.text = "Let's check the \njournal and see \nhow many we've collected!";
        subTitleText.text = "Let's check the journal and see how many we've collected!";
        Mixpanel_tutorialPartCompleted = "Tutorial part 1 complete";
        yield break;
    }

    /// <summary>
    /// Runs in the limb journal scene. It sets the journal's flags, shows two lines, slides and
    /// mirrors LAK toward the combo page, shows two combo lines, then flies LAK off the top and
    /// hands the screen back.
    /// </summary>
    private IEnumerator StartPart2()
    {

        // Covers the screen while the scene is rearranged; lowered below once the first line is
        // placed.
        StaticVariables.loadingScreenUp = true;
        LimbJounalScript ljs = gameObject.GetComponent<LimbJounalScript>();
        // Without that component this part stops and currentPart stays Part2.
        if (ljs == null)
        {
            Debug.Log("Error-- in part 2 of tutorial but we're not in LimbJournalScreen scene");
            yield break;
        }
        ljs.lakTutorialPart = true;
        ljs.showLimbJournal = true;
        ljs.showComboJournal = false;
        ljs.showButtons = false;
        ljs.canInteractWithScreen = false;
        // Waits one frame after setting the flags before looking up the scene objects.
        yield return null;
        GameObject.Find("LAK").SetActive(true);

        // These locals shadow the fields of the same names. The lookups depend on the scene's
        // object names and the SpeechBubble tag.
        GameObject spBubble = GameObject.Find("Speech_Bubble");
        Vector3 spBubblePos = spBubble.transform.localPosition;
        TextMesh subtitle = GameObject.Find("LAKText").GetComponent<TextMesh>();
        UnityEngine.UI.Text subTitleText = GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>();
        UnityEngine.UI.Image speechBubbleImage = GameObject.Find("Image").GetComponent<UnityEngine.UI.Image>();        
        if (aspectDelta < 0.9f)
        {
            Font ft = (Font)Resources.Load("Art Assets/Fonts/Another_ 4x3 (1) Journal");
            subtitle.font = ft;
            subtitle.GetComponent<Renderer>().material = ft.material;
        }
        subtitle.text = "Here's the blueprint \nto my friend.";
        subTitleText.text = "Here's the blueprint to my friend.";
        Tutorial.PositionSubtitleTextCanvas(speechBubbleImage.gameObject, new Vector3(0, 0, 0), GameObject.FindGameObjectWithTag("SpeechBubble").transform.position, speechBubbleImage.gameObject.GetComponent<RectTransform>().sizeDelta);

        // Turns the TextMesh 180 degrees about the vertical axis through its own centre; a second
        // half-turn after LAK's walk brings it back to its starting rotation.
        Vector3 rotPoint = subtitle.GetComponent<Renderer>().bounds.center;
        subtitle.transform.RotateAround(rotPoint, Vector3.up, 180);

        // The loading cover is lowered only once the first line is placed.
        StaticVariables.loadingScreenUp = false;
        yield return StartCoroutine(Tutorial.WaitFor(new Tutorial.ContinueText(() =>
        {
            return Tutorial.WaitForClick();
        })));

        yield return new WaitForSeconds(0.2f);
        subtitle.text = "As we defeat more \nmonsters, we'll get more \nof his parts back!";
        subTitleText.text = "As we defeat more monsters, we'll get more of his parts back!";
        yield return StartCoroutine(Tutorial.WaitFor(new Tutorial.ContinueText(() =>
        {
            return Tutorial.WaitForClick();
        })));

        subtitle.gameObject.SetActive(false);
        subTitleText.gameObject.SetActive(false);
        spBubble.SetActive(false);
        ljs.showComboJournal = false;
        ljs.showLimbJournal = false;
        float t = 0;
        // lak is the field Init found by name.
        Vector3 oldPos = lak.transform.position;
        Vector3 newPos = ljs.lakComboPos;
        Vector3 oldScale = lak.transform.localScale;
        // Subtracting twice x negates it: x 0.5 becomes -0.5, so LAK faces the other way.
        Vector3 newScale = oldScale + new Vector3((oldScale.x) * (-2), 0, 0);
        // Slides LAK toward the journal's combo position in steps of 0.04, about 1/60 s apart.
        while (t <= 1)
        {
            Vector3 curPos = Vector3.Lerp(oldPos, newPos, t);
            lak.transform.localPosition = curPos;
            t += 0.04f;
            yield return new WaitForSeconds(0.01666f);
        }
        t = 0;
        // Steps of 0.12 end at 0.96, so the line after the loop sets the exact mirrored scale.
        while (t <= 1)
        {
            Vector3 curScale = Vector3.Lerp(oldScale, newScale, t);
            lak.transform.localScale = curScale;
            t += 0.12f;
            yield return new WaitForSeconds(0.01666f);
        }
        lak.transform.localScale = newScale;
        ljs.showComboJournal = true;

        spBubble.SetActive(true);

        subtitle.gameObject.SetActive(true);
        subTitleText.gameObject.SetActive(true);
        // The bounds centre is read again because the text has moved with the walk.
        rotPoint = subtitle.GetComponent<Renderer>().bounds.center;
        subtitle.transform.RotateAround(rotPoint, Vector3.up, 180);
        subtitle.text = "These are combos you can make.";
        subTitleText.text = "These are combos you can make.";
        // Mirrors the UI bubble image with a -1 x scale; after it is positioned, its rectangle is
        // set through the offsets.
        speechBubbleImage.gameObject.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        Tutorial.PositionSubtitleTextCanvas(speechBubbleImage.gameObject, new Vector3(0, 0, 0), subtitle.transform.position, new Vector2(600, 600));
        speechBubbleImage.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(-400, -300);
        speechBubbleImage.gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(200, 300);

        subTitleText.gameObject.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        subTitleText.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 550);
        yield return StartCoroutine(Tutorial.WaitFor(new Tutorial.ContinueText(() =>
        {
            return Tutorial.WaitForClick();
        })));

        subtitle.text = "Combos deal extra \ndamage to the monsters!";
        subTitleText.text = "Combos deal extra damage to the monsters!";
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(Tutorial.WaitFor(new Tutorial.ContinueText(() =>
        {
            return Tutorial.WaitForClick();
        })));

        subtitle.text = "Let's go get more parts back!";
        subTitleText.text = "Let's go get more parts back!";
        yield return new WaitForSeconds(1.6f);

        subtitle.gameObject.SetActive(false);
        subTitleText.gameObject.SetActive(false);
        spBubble.SetActive(false);

        ljs.showComboJournal = true;

        // Hands control back: screen interaction is on and LAK is no longer held in place.
        ljs.canInteractWithScreen = true;
        ljs.constrictLakPosition = false;

        oldPos = lak.transform.position;
        newPos = lak.transform.position + new Vector3(0, 6, 00);
        // Starts above zero because each step multiplies t by 1.2, and zero would never grow. From
        // 0.01 it passes 1 after 26 steps, so LAK accelerates about 6 units upward.
        t = 0.01f;
        while (t <= 1)
        {
            Vector3 curPos = Vector3.Lerp(oldPos, newPos, t);
            lak.transform.position = curPos;
            t = t * 1.2f;
            yield return new WaitForSeconds(0.01666f);
        }

        ljs.showLimbJournal = true;
        ljs.showButtons = true;

        Mixpanel_tutorialPartCompleted = "Tutorial part 2 complete";

        // Turn to true when player completes tutorial
        TutorialComplete = true;
        dict["Tutorial_Complete"] = TutorialComplete;

        // The next load of this sequence runs part three.
        currentPart = TutPart.Part3;
    }

    /// <summary>
    /// Starts the normal win flow: blackout shown, win window flag raised, two sounds queued and
    /// the remaining block count handed to GamePlayScript. It then resets to Part0, whose case
    /// starts nothing.
    /// </summary>
    private IEnumerator StartPart3()
    {
        GameObject blackout = GameObject.Find("Blackout");
        // A scene without a Blackout object skips this step.
        if (blackout != null)
        {
            SpriteRenderer sr = blackout.GetComponent<SpriteRenderer>();
            if (!sr.enabled)
            {
                sr.enabled = true;
            }
        }
        // Halves game speed; this coroutine does not restore it.
        Time.timeScale = 0.5f;
        GamePlayScript.showWinWindow = true;
        GlobalQueue.Enqueue(new SoundEvent("MenuPopupFX"), GlobalQueue.soundQueue);
        GlobalQueue.Enqueue(new SoundEvent("LevelClearFX"), GlobalQueue.soundQueue);
        BoardBehavior boardBehavior = GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>();
        int numberBlocksLeftOnBoard = boardBehavior.CountBlocksOnBoard();
        GamePlayScript.numBlockLeft = numberBlocksLeftOnBoard;
        Mixpanel_tutorialPartCompleted = "Tutorial part 3 completed";
        currentPart = TutPart.Part0;
        yield break;
    }
}
