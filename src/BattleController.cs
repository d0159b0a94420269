/*
 * Turns a finished match of limbs into an attack on the enemy. OnMatch is the entry point.
 * ReturnMatchedComboNames collects the unlocked combos from StaticVariables.comboDictionary whose
 * limbs fit lastCombo, ReturnBestCombo picks the one with the highest comboPointMod, and
 * GetTotalPlayerDamage scales the limb count by the running ComboMultiplier. OnMatch may then roll
 * for a powerup, forwards the limbs to the throw list, starts the enemy's damage coroutine and
 * empties lastCombo. ComboMultiplier is static and keeps growing across matches until OnMatchEnd
 * resets it, so OnMatchEnd has to run when a chain of matches is over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleController : MonoBehaviour {
    /// <summary>
    /// Limbs of the current match; OnMatch reads them for combo checks and damage, then clears
    /// them.
    /// </summary>
    public List<StaticVariables.LimbType> lastCombo;

    internal string comboNameString;
    /// <summary>
    /// Static, so every instance shares the controller object found by the most recent Start;
    /// OnMatch needs Start to have run first.
    /// </summary>
    static GameObject controllerObject;
    internal static string comboN;
    static int usedCombo;

    /// <summary>
    /// Running multiplier for the current chain of matches; it equals defaultComboMultiplier when
    /// no combo has been made since the last OnMatchEnd.
    /// </summary>
    public static float ComboMultiplier;
    public static float defaultComboMultiplier;

    ComboTextBehavior comboText;

    /// <summary>
    /// Probability per scored combo that OnMatch adds a powerup; 0.24 gives roughly one in four.
    /// </summary>
    internal static float chanceToSpawnPowerup = 0.24f;
    public float defaultChanceToSpawnPowerup;

    /// <summary>
    /// Static and set in Start; OnMatch starts the enemy's damage coroutine through it.
    /// </summary>
    protected static EnemyBehavior enemyBehavior;
    BoardBehavior boardBehavior;

    void Awake()
    {
        comboN = string.Empty;
    }

	// Use this for initialization
	void Start ()
	{
        lastCombo = new List<StaticVariables.LimbType>();
        enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        controllerObject = GameObject.FindGameObjectWithTag("GameController");
        boardBehavior = controllerObject.GetComponent<BoardBehavior>();

        defaultComboMultiplier = 1.0f;
        
        ComboMultiplier = defaultComboMultiplier;

        List<StaticVariables.ComboInfo> keys = new List<StaticVariables.ComboInfo>();
        foreach (KeyValuePair<string, StaticVariables.ComboInfo> kvp in StaticVariables.comboDictionary) {
            keys.Add(kvp.Value);
        }
    }
    
    protected List<string> ReturnMatchedComboNames() {
        //go through possible combos and see which one's are a subset of what we just matched
        List<string> comboNameList = new List<string>();
        foreach (KeyValuePair<string, StaticVariables.ComboInfo> element in StaticVariables.comboDictionary) {
            // Locked combos are skipped before any comparison, so only unlocked names can reach
            // the result.
            if (!StaticVariables.playerUnlockedCombos.Contains(element.Key))
            {
                continue;
            }
            
            List<StaticVariables.LimbType> combolimblist = element.Value.comboLimbs;

            // Both lists are copied into arrays because Algorithms.ArrayIsSubset is given arrays;
            // lastCombo is copied again for every combo checked.
            StaticVariables.LimbType[] elementArray = new StaticVariables.LimbType[combolimblist.Count];
            StaticVariables.LimbType[] lastcomboArray = new StaticVariables.LimbType[lastCombo.Count];
            for(int k=0; k < elementArray.Length; k++){
                elementArray[k] = combolimblist[k];
            }
            for(int n=0; n < lastcomboArray.Length; n++) {
                lastcomboArray[n] = lastCombo[n];
            }

            // The combo's limbs go first and the matched limbs second.
            bool isSubset = Algorithms.ArrayIsSubset(elementArray, lastcomboArray);

            if(isSubset) {
                //then add to the list so we can then decide in some kind of a priority way
                //which one we use to attack
                comboNameList.Add(element.Key);
            }
        }
        //for each combo that is matched (not in the match), if you cannot make that combo, remove it from the list
        //(it may be a subset of something made of limbs you don't have)
        foreach(string comboName in comboNameList)
        {
            if(!StaticVariables.playerUnlockedCombos.Contains(comboName))
            {
                comboNameList.Remove(comboName);
            }
        }
        //at this point, just return the comboNameList for leftover processing
        return comboNameList;
    }

    protected string ReturnBestCombo(List<string> comboNameList) {
        string bestComboMade = string.Empty;
        float comboAttackMod = 0.0f;
        // Strict greater-than keeps the first of equally scored combos in list order. An empty
        // list leaves the result as string.Empty. A name missing from the dictionary counts as
        // 1.0.
        foreach (string name in comboNameList) {
            StaticVariables.ComboInfo possibleCombo;
            float comparisonMod = 1.0f;
            if (StaticVariables.comboDictionary.TryGetValue(name, out possibleCombo)) {
                comparisonMod = possibleCombo.comboPointMod;
            }

            if (comparisonMod > comboAttackMod) {
                comboAttackMod = comparisonMod;
                bestComboMade = name;
            }
        }
        return bestComboMade;
    }

    protected int GetTotalPlayerDamage(string bestComboMade) {
        int attackPoints;
        StaticVariables.ComboInfo combo;
        // A known combo adds to the chain. The first one replaces the default 1.0 with its own
        // mod, and later ones add theirs, so mods 1.5 then 2.0 give 1.5 then 3.5. Each new value
        // is also logged in comboMultiplierInfo.
        if (StaticVariables.comboDictionary.TryGetValue(bestComboMade, out combo)) {
            GamePlayScript.numSwapCombo++;
            if (ComboMultiplier == defaultComboMultiplier) {
                GamePlayScript.comboMultiplierInfo.Add(combo.comboPointMod);
                ComboMultiplier = combo.comboPointMod;
            }
            else {
                GamePlayScript.comboMultiplierInfo.Add(ComboMultiplier + combo.comboPointMod);
                ComboMultiplier += combo.comboPointMod;
            }
        }
        
        // With no combo in the chain yet, the default value is logged instead.
        if (ComboMultiplier == defaultComboMultiplier) {
            GamePlayScript.comboMultiplierInfo.Add(BattleController.defaultComboMultiplier);
        }

        // Damage is 0.8 per matched limb times the multiplier, rounded. For example, 5 limbs give
        // 4 at 1.0, 6 at 1.5 and 14 at 3.5.
        attackPoints = (int)Mathf.Round((lastCombo.Count * 0.8f) * ComboMultiplier);
        return attackPoints;
    }
    private static string StringListToString(List<string> stringList) {
        string printString = "[";
        foreach (string aString in stringList) {
            printString += aString + ", ";
        }
        printString += "]";
        return printString;
    }
    public virtual int OnMatch() {
        List<string> comboNameList = ReturnMatchedComboNames();

        //now all the possible combos (not in the chain) are stored in a list

        string bestComboMade = ReturnBestCombo(comboNameList);
        comboNameString = bestComboMade;
        int attackPoints = GetTotalPlayerDamage(bestComboMade);

        List<StaticVariables.LimbType> matchedComboLimbs = new List<StaticVariables.LimbType>();
        // Finding bestComboMade in the dictionary is what counts as making a combo. Only then is
        // the powerup rolled and numTotalCombos raised.
        foreach (KeyValuePair<string, StaticVariables.ComboInfo> kvp in StaticVariables.comboDictionary) {
            if (kvp.Key.Equals(bestComboMade)) {
                matchedComboLimbs = kvp.Value.comboLimbs;
                if (controllerObject.GetComponent<AbstractLevel>().hasPowerUpSpawns) {
                    // The float Random.Range includes both ends, and the roll succeeds for any
                    // value up to chanceToSpawnPowerup.
                    float powerupChance = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (powerupChance <= BattleController.chanceToSpawnPowerup) {
                        Powerup.AddPowerupToList();
                    }
                }
                GamePlayScript.numTotalCombos++;
                break;
            }
        }
        foreach (StaticVariables.LimbType limb in lastCombo)
        {
            ClearMatchesEvent.throwLimbList.Add(limb);
        }

        StartCoroutine(enemyBehavior.TakeDamage(attackPoints));
        // The limbs are cleared only after they have been counted for damage and copied to the
        // throw list, so the next match starts empty.
        lastCombo.Clear();
        return attackPoints;
    }

    public void OnMatchEnd() {
        // Ends a chain. The multiplier goes back to the default, and numMatchesClearing is passed
        // to the voice sound before it is zeroed for the next chain.
        ComboMultiplier = defaultComboMultiplier;
        
        StartCoroutine(boardBehavior.PlayVOSound(0.2f, BoardBehavior.numMatchesClearing));
        BoardBehavior.numMatchesClearing = 0;
    }
}
