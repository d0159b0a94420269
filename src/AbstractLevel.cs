/*
 * Base MonoBehaviour for a level's controller. A subclass's Awake sets the level and builds the
 * enemy. Start here then looks up the warning sign, the Enemy-tagged object and ten example
 * objects by name, and calls ShowEnemyInfo to fill the info panel. ShowEnemyInfo reveals one
 * example through ShowExample and writes the title, attack label and description through
 * SetupInfoText. The static powerup helpers reuse the same three TextMesh objects and the
 * GameController's example objects, and AddEnemyAttack turns an attack string into a component on
 * the enemy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// This is the base level. 
/// </summary>
public class AbstractLevel : MonoBehaviour
{
    /// <summary>
    /// Which level this controller represents. ShowEnemyInfo switches on it during Start, so a
    /// subclass must set it in Awake.
    /// </summary>
    internal LevelSelectionScript.Levels level;
    protected GameObject enemyPrefab;
    //randomly spawn powerups every __ times
    protected int spawnBlocksEvery;
    internal bool hasPowerUpSpawns;
    protected GameObject attackWarning;
    /// <summary>
    /// Static, so every level instance shares one reference. A subclass may assign it in Awake, but
    /// Start then replaces it with the result of a lookup by the Enemy tag.
    /// </summary>
    public static GameObject enemy;
    internal string enemyString;
    /// <summary>
    /// Example objects shown in the info panel, one per attack kind plus the powerup example. Start
    /// fills them by name, and ShowExample and SetupPowerupInfo toggle them.
    /// </summary>
    GameObject dead, row, square, powerup, tooth, cross, column, square3, random, hellarandom;

	protected ArtHolder artHolder;
	protected BoardBehavior boardBehavior;

    /// <summary>
    /// Selects which example object ShowExample reveals; Boss reveals none of them.
    /// </summary>
    public enum ExampleType
    {
        ClearRow,
        ClearSquare, ClearSquare3,
        DeadBlocks, HellaRandom, SawTooth, ClearRandom, ClearCross, ClearColumn,
        Boss
    };

    /// <summary>
    /// Virtual so a subclass can call base.Awake first and then use the cached board and art
    /// components in its own setup.
    /// </summary>
    protected virtual void Awake()
    {
		artHolder = gameObject.GetComponent<ArtHolder> ();
		boardBehavior = gameObject.GetComponent<BoardBehavior> ();
    }

    /// <summary>
    /// Fills the info panel for a tapped powerup. The longer effect description goes to
    /// AttackInfoText and the short title to EnemyTitle, and the label reads EFFECT. The
    /// description moves to the same position SetupInfoText uses when the label is shown. An
    /// unrecognised powerup type leaves both strings empty, which blanks the two texts.
    /// </summary>
    public static void ShowPowerupInfo(Powerup powerup)
    {
        string name = String.Empty;
        string info = String.Empty;
        string attackName = "EFFECT:";
        GameObject attackInfo = GameObject.Find("AttackInfoText");
        GameObject enemyTitle = GameObject.Find("EnemyTitle");
        GameObject attackT = GameObject.Find("AttackText");

        attackT.GetComponent<TextMesh>().text = attackName;
        attackInfo.transform.localPosition = new Vector3(0f, 1.14151f, 0f);

        // These checks test the runtime type with is, so a subclass of one of these powerups gets
        // that powerup's text, and the first matching branch wins.
        if (powerup is ClearAllOfOneColorPowerup)
        {
            name = "Attacks with all blocks of \nthis color on the board";
            info = "Color Craze";
        }
        else if (powerup is GiantLimbPowerup)
        {
            name = "Attacks with all blocks of a \nlimb type on the board";
            info = "Appendage Assault";
        }
        else if (powerup is IncreasedDamagePowerup)
        {
            name = "Increases damage dealt to the \nmonster this level";
            info = "Malevolence Multiplier";
        }

        attackInfo.GetComponent<TextMesh>().text = name;
        enemyTitle.GetComponent<TextMesh>().text = info;
    }

    /// <summary>
    /// Switches the panel into powerup mode. It raises the description to the position used when no
    /// attack label is shown, clears the label, and leaves only the powerup example visible. It
    /// relies on the GameController level's Start having already filled the example fields.
    /// </summary>
    public static void SetupPowerupInfo()
    {
        TextMesh attackText = GameObject.Find("AttackText").GetComponent<TextMesh>();
        TextMesh attackInfoText = GameObject.Find("AttackInfoText").GetComponent<TextMesh>();
        TextMesh enemyText = GameObject.Find("EnemyTitle").GetComponent<TextMesh>();

        attackInfoText.transform.localPosition = new Vector3(0f, 1.8899f, 0f);

        enemyText.text = "POWERUPS";
        attackText.text = string.Empty;
        attackInfoText.text = "TAP ON A BLOCK TO \nVIEW ITS EFFECT \n\n Creating combos has a chance \nof spawning powerups!";

        // Because this method is static, it reaches the example fields through the AbstractLevel
        // on the GameController-tagged object, and that object must carry one.
        AbstractLevel level = GameObject.FindGameObjectWithTag("GameController").GetComponent<AbstractLevel>();
        level.dead.SetActive(false);
        level.row.SetActive(false);
        level.square.SetActive(false);
        level.square3.SetActive(false);
        level.tooth.SetActive(false);
        level.cross.SetActive(false);
        level.column.SetActive(false);
        level.random.SetActive(false);
        level.hellarandom.SetActive(false);
        level.powerup.SetActive(true);

    }

    /// <summary>
    /// Subclasses call base.Start first so attackWarning and enemy are found before they use them.
    /// GameObject.Find returns only active objects, so every example must be active in the scene
    /// when this runs, or its field stays null. ShowEnemyInfo comes last because it toggles those
    /// fields.
    /// </summary>
    protected virtual void Start()
    {
        attackWarning = GameObject.Find("Warning");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        dead = GameObject.Find("DeadBlocksExample");
        row = GameObject.Find("ClearRowExample");
        square = GameObject.Find("ClearSquareExample");
        square3 = GameObject.Find("ClearSquare3Example");
        powerup = GameObject.Find("PowerupExample");
        tooth = GameObject.Find("SawToothExample");
        cross = GameObject.Find("ClearCrossExample");
        column = GameObject.Find("ClearColumnExample");
        random = GameObject.Find("ClearRandomExample");
        hellarandom = GameObject.Find("ClearHellaRandom");
        ShowEnemyInfo();
    }

    /// <summary>
    /// Helper method for attaching an attack to an enemy when that prefab class is created
    /// but the specific attack is created during runtime (polymorphically)
    /// </summary>
    protected static void AddEnemyAttack(GameObject obj, string str)
    {
        // An unknown string falls to default and adds nothing. Cases that set no field keep the
        // attack component's own defaults, so the number in such a string is not applied here.
        switch (str)
        {
            case "ClearRowAttack":
                obj.AddComponent<ClearRowAttack>();
                return;

            case "TutorialAttack":
                obj.AddComponent<TutorialAttack>();
                return;

            case "DeadRandomBlocks6":
                // AddComponent runs the component's Awake immediately but its Start later. This
                // value is therefore in place before Start, but not during Awake.
                DeadRandomBlocks drb = obj.AddComponent<DeadRandomBlocks>();
                drb.totalDead = 6;
                return;

            case "DeadRandomBlocks8":
                obj.AddComponent<DeadRandomBlocks>();
                return;

            case "ClearRandomSquare3":
                obj.AddComponent<ClearRandomSquare>();
                return;

            case "FinalBossAttack":
                obj.AddComponent<BossAttack>();
                return;

            case "ClearColumnAttack":
                obj.AddComponent<ClearColumnAttack>();
                return;

            case "ClearCrossAttack":
                obj.AddComponent<ClearCrossAttack>();
                return;

            case "ClearSawTooth":
                obj.AddComponent<ClearSawTooth>();
                return;

            case "ClearRandomBlocks6":
                ClearRandomBlocks crb = obj.AddComponent<ClearRandomBlocks>();
                crb.totalCleared = 6;
                return;

            case "ClearRandomBlocks8":
                obj.AddComponent<ClearRandomBlocks>();
                return;

            //FOR NEW LEVELS 4, 5
            case "ClearRandomSquare2":
                ClearRandomSquare crs = obj.AddComponent<ClearRandomSquare>();
                crs.squareSize = 2;
                return;

            case "Random":
                // Delegates to a uniform random pick among seven attacks instead of a named one.
                AddRandomEnemyAttack(obj);
                return;

            default:
                return;

        }
    }

    protected static void AddRandomEnemyAttack(GameObject obj)
    {
        // The integer overload of Random.Range excludes the maximum, so this yields 0 to 6 and
        // each attack has a one-in-seven chance. None of these cases sets a count or size, so
        // every pick uses its component defaults.
        int numAttacks = UnityEngine.Random.Range(0, 7); 
        switch (numAttacks)
        {

            case 0:
                obj.AddComponent<ClearRowAttack>();
                return;
            case 1:
                obj.AddComponent<DeadRandomBlocks>();
                return;
            case 2:
                obj.AddComponent<ClearRandomSquare>();
                return;
            case 3:
                obj.AddComponent<ClearColumnAttack>();
                return;
            case 4:
                obj.AddComponent<ClearCrossAttack>();
                return;
            case 5:
                obj.AddComponent<ClearSawTooth>();
                return;
            case 6:
                obj.AddComponent<ClearRandomBlocks>();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Reward coroutine. It slides LAK to a spot scaled from the GUI border, pops the speech bubble
    /// open, shows a line of text, then grows a star and a journal limb. After a click it swells
    /// them, raises showWinWindow and shrinks both away. Each step waits about one 60 FPS frame,
    /// and because WaitForSeconds follows Time.timeScale, a zero time scale stalls the whole
    /// sequence.
    /// </summary>
    private IEnumerator FirstTimeWin()
    {
        GameObject lak = GameObject.Find("LAK");
        Vector3 borderSize = GameObject.Find("GUIBorder").GetComponent<Renderer>().bounds.size;
        GameObject spBubble = GameObject.Find("Speech_Bubble");
        TextMesh subtitle = GameObject.Find("LAKText").GetComponent<TextMesh>();
        GameObject star = GameObject.Find("Star");

        subtitle.text = string.Empty;

        Vector3 spBubbleEndScale = new Vector3(0.458151f, 0.4369324f, 0.5880018f);
        Vector3 spBubbleStartScale = new Vector3(0.1f, 0.1f, 0.1f);
        Vector3 spBubbleBalloonScale = new Vector3(0.5f, 0.5f, 0.5f);

        // The bubble is hidden until LAK arrives, then reappears at the small start scale.
        spBubble.SetActive(false);

        // The end point is a fraction of the border's world size. For a border 20 by 10 units, LAK
        // ends at (2.2, 2, -2).
        Vector3 lakPosEnd = new Vector3(borderSize.x * 0.11f, borderSize.y * 0.2f, -2);
        Vector3 lakPosStart = lak.transform.position;
        lak.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

        float t = 0;
        // Steps of 0.05 give about 21 iterations, and float accumulation can stop just short of t
        // = 1. That is why the position is set to the exact end value after the loop.
        while (t <= 1)
        {
            Vector3 newPos = Vector3.Lerp(lakPosStart, lakPosEnd, t);
            lak.transform.position = newPos;
            t += .05f;
            yield return new WaitForSeconds(.01666f); //60FPS
        }

        lak.transform.position = lakPosEnd;

        spBubble.transform.localScale = spBubbleStartScale;
        spBubble.SetActive(true);

        // First grows from 0.1 to 0.5, which is past the final x and y scale. The next loop then
        // settles to the end scale in larger 0.1 steps, giving a pop effect.
        t = 0;
        while (t <= 1)
        {
            Vector3 newScale = Vector3.Lerp(spBubbleStartScale, spBubbleBalloonScale, t);
            spBubble.transform.localScale = newScale;
            t += .05f;

            yield return new WaitForSeconds(.01666f); //60FPS
        }

        t = 0;
        while (t <= 1)
        {
            Vector3 newScale = Vector3.Lerp(spBubbleBalloonScale, spBubbleEndScale, t);
            spBubble.transform.localScale = newScale;
            t += .1f;

            yield return new WaitForSeconds(.01666f); //60FPS
        }

        spBubble.transform.localScale = spBubbleEndScale;
        yield return new WaitForSeconds(.4f);

        subtitle.text = "Look what I found! \nA new part for my \nfriend!";

        yield return new WaitForSeconds(1.4f);

        Vector3 starPos = new Vector3(borderSize.x * 0.43f, borderSize.y * 0.24f, -2);
        star.transform.position = starPos;

        // The limb index counts down from 9. A current level with value 1 picks index 8, and value
        // 9 picks index 0, so 9 minus the level's value must be a valid index into
        // limbJournalParts.
        int lvl = 9-(int)StaticVariables.currentLevel;
        Vector3 limbPos = new Vector3(starPos.x, starPos.y, starPos.z);
        GameObject rewardLimb = (GameObject)Instantiate(artHolder.limbJournalParts[lvl], limbPos, Quaternion.identity);
        rewardLimb.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground";

        t = 0;
        // The full scales are recorded first so that both objects grow from zero back to them.
        // With 0.07 steps the last applied t is about 0.98, and the later phases start from
        // whatever scale this loop leaves.
        Vector3 normStarScale = star.transform.localScale;
        Vector3 normLimbScale = rewardLimb.transform.localScale;
        while(t <= 1)
        {
            Vector3 newStarScale = Vector3.Lerp(new Vector3(0, 0, 0), normStarScale, t);
            Vector3 newLimbScale = Vector3.Lerp(new Vector3(0, 0, 0), normLimbScale, t);

            star.transform.localScale = newStarScale;
            rewardLimb.transform.localScale = newLimbScale;

            t += .07f;
            yield return new WaitForSeconds(.01666f); //60FPS
        }

        // Holds the sequence until the player clicks, using the Tutorial helper's wait coroutine.
        yield return StartCoroutine(Tutorial.WaitFor(() => Tutorial.WaitForClick()));

        t = 0;
        // The swell adds 0.4 on each axis rather than multiplying, so a scale of 1 becomes 1.4 and
        // a scale of 0.3 becomes 0.7.
        Vector3 biggerStarScale = star.transform.localScale + new Vector3(.4f, .4f, .4f);
        Vector3 biggerLimbScale = rewardLimb.transform.localScale + new Vector3(.4f, .4f, .4f);

        Vector3 starStartScale = star.transform.localScale;
        Vector3 limbStartScale = rewardLimb.transform.localScale;

        while(t <= 1)
        {
            Vector3 newStarScale = Vector3.Lerp(starStartScale, biggerStarScale, t);
            Vector3 newLimbScale = Vector3.Lerp(limbStartScale, biggerLimbScale, t);

            star.transform.localScale = newStarScale;
            rewardLimb.transform.localScale = newLimbScale;

            t += .08f;
            yield return new WaitForSeconds(.01666f); //60FPS
        }

        star.transform.localScale = biggerStarScale;
        rewardLimb.transform.localScale = biggerLimbScale;

        // The flag is raised after the swell, so the win window appears while the star and limb
        // are still shrinking away.
        GamePlayScript.showWinWindow = true;

        t = 0;
        starStartScale = star.transform.localScale;
        limbStartScale = rewardLimb.transform.localScale;
        while(t <= 1)
        {
            Vector3 newStarScale = Vector3.Lerp(starStartScale, new Vector3(0,0,0), t);
            Vector3 newLimbScale = Vector3.Lerp(limbStartScale, new Vector3(0,0,0), t);

            star.transform.localScale = newStarScale;
            rewardLimb.transform.localScale = newLimbScale;

            t += .09f;
            yield return new WaitForSeconds(.01666f); //60FPS
        }

        // Both are deactivated, not destroyed, so the instantiated limb stays in the scene as an
        // inactive object.
        star.SetActive(false);
        rewardLimb.SetActive(false);
    }

    /// <summary>
    /// Shows the enemy info and description of their attack.
    /// </summary>
    public virtual void ShowEnemyInfo()
    {
		
        string name = String.Empty;
        string attack = "Attack Type:";
        string deadBlocks = "Dead Blocks";
        string clearRow = "Clear Row";
        string clearSquare = "Clear Square";
        string sawtooth = "Destroys blocks in a \njagged pattern.";
        string cross = "Destroys an entire \ncolumn and row.";
        string column = "Destroys an entire column.";
        string deadblocks = "Replaces blocks with \nuseless hunks of metal.";
        string clearrow = "Destroys an entire row.";
        string clearsquare = "Destroys a 3x3 square.";
        string square2 = "Destroys a 2x2 square.";
        string random = "Randomly chooses any of the \npreviously seen attacks.";
        string randomblocks = "Destroys random blocks.";
		
        // Runs from the end of Start and reads level, which the subclass set in Awake. Each case
        // reveals one example and writes the texts. Lvl1 to Lvl8 pass false, which clears the
        // attack label and raises the description. Boss and Custom keep the label. A level value
        // without a case leaves the panel as the scene has it.
        switch (level)
        {

            case LevelSelectionScript.Levels.Lvl1:
                name = "George";
                string desc = "George, George, George of the \ngraveyard! Dead as he could be!";

                ShowExample(AbstractLevel.ExampleType.ClearRow);
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl2:
                name = "Spider Bat";
                desc = "He won't even bat an eye.";

                ShowExample(AbstractLevel.ExampleType.ClearColumn);

                desc = "He won't even bat an eye.";
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl3:
                name = "Halfling";
                desc = "Half human, half... thing.";

                ShowExample(AbstractLevel.ExampleType.SawTooth);
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl4:
                name = "Leira";
                desc = "Not quite as lovely a \nvoice as her sister's.";

                ShowExample(AbstractLevel.ExampleType.ClearSquare3);
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl5:
                name = "The Sixth Piggy";
                desc = "This lesser known story was \nonly told to children with six toes.";

                ShowExample(AbstractLevel.ExampleType.DeadBlocks);
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl6:
                name = "The Red Menace";
                desc = "No brain to waste!";

                ShowExample(AbstractLevel.ExampleType.ClearCross);
                // The attack name is empty here, but since showAttackText is false the label would
                // be cleared anyway.
                SetupInfoText(name, 100, String.Empty, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl7:
                name = "The Siren";
                desc = "She's got a tail to tell, but \nwatch out, it's full of red herrings.";

                ShowExample(AbstractLevel.ExampleType.ClearRandom);
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Lvl8:
                name = "Spider Man";
                // The Boss example type hides every example object, so no attack preview is shown.
                ShowExample(AbstractLevel.ExampleType.Boss);

                desc = "This is what actually happens if \nyou get bitten by a radioactive spider. \n \n Attack Type: ???";
                SetupInfoText(name, 100, attack, desc, false);
                break;

            case LevelSelectionScript.Levels.Boss:
                name = "Limb Launcher 9000";
                ShowExample(AbstractLevel.ExampleType.Boss);

                // Uses the four-argument overload, so the attack label stays and the description
                // sits in the lower position.
                SetupInfoText(name, 300, attack, "???");
                break;

            case LevelSelectionScript.Levels.Custom:
                name = "Custom Enemy";
                ShowExample(AbstractLevel.ExampleType.ClearRow);
                SetupInfoText(name, 100, attack, "I'm going to grape you.", true);
                break;

        }
    }

    protected void ShowExample(ExampleType exType)
    {
        // Turns on at most one example object and turns off all the others, including the powerup
        // example; Boss turns every one off. All ten ExampleType values have a case. The fields
        // are null until Start has filled them.
        switch (exType)
        {
            case ExampleType.ClearRow:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(true);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.DeadBlocks:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(true);
                random.SetActive(false);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.ClearRandom:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(false);
                random.SetActive(true);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.ClearSquare:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(false);
                square.SetActive(true);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.ClearSquare3:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(true);
                powerup.SetActive(false);
                break;

            case ExampleType.Boss:
                cross.SetActive(false);
                column.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                tooth.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.SawTooth:
                cross.SetActive(false);
                column.SetActive(false);
                tooth.SetActive(true);
                hellarandom.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.ClearCross:
                cross.SetActive(true);
                column.SetActive(false);
                tooth.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.ClearColumn:
                cross.SetActive(false);
                column.SetActive(true);
                tooth.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                hellarandom.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;

            case ExampleType.HellaRandom:
                cross.SetActive(false);
                column.SetActive(false);
                hellarandom.SetActive(true);
                tooth.SetActive(false);
                dead.SetActive(false);
                random.SetActive(false);
                row.SetActive(false);
                square.SetActive(false);
                square3.SetActive(false);
                powerup.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Defaults to showing the attack label.
    /// </summary>
    protected void SetupInfoText(string enemyName, int health, string attackName, string attackDescription)
    {
        SetupInfoText(enemyName, health, attackName, attackDescription, true);
    }

    /// <summary>
    /// The name and description are upper-cased; the attack label is not. The description's local Y
    /// is 1.14151 when the label is shown and 1.8899 when it is cleared. ShowPowerupInfo and
    /// SetupPowerupInfo use the same two values, so change all three places together.
    /// </summary>
    protected void SetupInfoText(string enemyName, int health, string attackName, string attackDescription, bool showAttackText)
    {
        TextMesh enemyText = GameObject.Find("EnemyTitle").GetComponent<TextMesh>();
        TextMesh attackText = GameObject.Find("AttackText").GetComponent<TextMesh>();
        TextMesh attackInfoText = GameObject.Find("AttackInfoText").GetComponent<TextMesh>();

        enemyText.text = enemyName.ToUpper();
        attackText.text = attackName;
        attackInfoText.text = attackDescription.ToUpper();

        if (showAttackText)
        {
            attackInfoText.transform.localPosition = new Vector3(0f, 1.14151f, 0f);
        }
        else
        {
            attackInfoText.transform.localPosition = new Vector3(0f, 1.8899f, 0f);
            attackText.text = string.Empty;
        }

    }
}
