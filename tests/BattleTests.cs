/*
 * Drives level battles through a Game host: each test starts a level with Battle.StartLevel, sends
 * text commands such as swipe, tap, wait, press and click through game.Run, and then checks both
 * the text Run returns and the static game state (Board.mainBoard, Enemy, GamePlayScript counters,
 * PlayerPrefs, GUI.drawn). SwipeRight supplies the coordinates of a right swipe, asked for with
 * true where the test needs a match and false where it needs none. Because that state lives in
 * statics, each assertion reads it right after the Run call that changes it, and waits are added
 * wherever clearing, attacks or animations must finish first.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

using static Battle;

public class BattleTests
{
	/// <summary>
	/// Shorthand for level 1; shown receives the output written while the level loads, which is
	/// where the enemy's title and health line appear.
	/// </summary>
	static Game StartLevel1 (out string shown) { return StartLevel (1, out shown); }

	[Fact]
	public void Level1StartsWithItsEnemyAndAFullBoardWithoutAMatch ()
	{
		StartLevel1 (out string shown);
		Assert.Contains ("scene: GamePlayScreen", shown);
		Assert.Contains ("EnemyTitle: GEORGE", shown);
		Assert.Contains ("enemy BigZombie(Clone): health 50/50, attacks in 3", shown);
		// 36 blocks is a full board: the cell search further down walks six rows and six columns.
		Assert.Equal (36, Board.CountBlocksOnBoard ());
		// The board is dealt with no ready-made match, so nothing clears before the player's first
		// move.
		Assert.False (Matches (Colours ()));
	}

	[Fact]
	public void ASwipeSwapsTwoBlocksAndCostsATurn ()
	{
		var game = StartLevel1 (out _);
		// A swipe that makes no match, so the swapped blocks stay where they land and can be
		// compared by reference.
		var (x, y) = SwipeRight (false);
		Transform left = Board.mainBoard [x, y], right = Board.mainBoard [x + 1, y];
		game.Run ("swipe " + x + " " + y + " right");
		Assert.Same (right, Board.mainBoard [x, y]);
		Assert.Same (left, Board.mainBoard [x + 1, y]);
		// Level 1's enemy starts at "attacks in 3", so one turn leaves 2.
		Assert.Equal (2, Enemy.attackCounter);
	}

	[Fact]
	public void TwoTapsOnNeighboursMoveTheBlocksAsASwipeDoes ()
	{
		var game = StartLevel1 (out _);
		var (x, y) = SwipeRight (false);
		Transform left = Board.mainBoard [x, y];
		// Two taps on horizontal neighbours must swap them and cost a turn, just as the swipe
		// above does.
		game.Run ("tap " + x + " " + y, "tap " + (x + 1) + " " + y);
		Assert.Same (left, Board.mainBoard [x + 1, y]);
		Assert.Equal (2, Enemy.attackCounter);
	}

	[Fact]
	public void AMatchClearsItsBlocksThrowsTheirLimbsAndHurtsTheEnemy ()
	{
		var game = StartLevel1 (out _);
		var (x, y) = SwipeRight (true);
		// The wait gives the match time to clear, hurt the enemy and finish, after which
		// isClearingMatches is back to false.
		string shown = game.Run ("swipe " + x + " " + y + " right", "wait 4");
		Assert.True (Enemy.health < 50);
		Assert.True (GamePlayScript.numTotalMatches >= 1);
		Assert.True (Board.CountBlocksOnBoard () < 36);
		Assert.Contains ("sound FXPlayer: matchFX", shown);
		Assert.False (GameLogicEvent.isClearingMatches);
	}

	[Fact]
	public void TheEnemyMarksItsCellsOneTurnBeforeAndAttacksAtZero ()
	{
		var game = StartLevel1 (out _);
		// Two non-matching turns bring the counter from 3 to 1; at 1 the enemy has marked its six
		// target cells with BlockWarning.
		for (int turn = 0; turn < 2; turn++) {
			var (x, y) = SwipeRight (false);
			game.Run ("swipe " + x + " " + y + " right", "wait 2");
		}
		Assert.Equal (1, Enemy.attackCounter);
		Assert.Equal (6, GameObject.FindGameObjectsWithTag ("BlockWarning").Length);
		var last = SwipeRight (false);
		// The third turn brings the counter to 0: the attack fires, the counter resets to 3 and
		// the warnings are removed.
		game.Run ("swipe " + last.x + " " + last.y + " right", "wait 5");
		Assert.Equal (1, GamePlayScript.numEnemyAttack);
		Assert.Equal (3, Enemy.attackCounter);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("BlockWarning"));
		Assert.Contains ("Attack", GameObject.FindGameObjectWithTag ("Enemy").GetComponent<Animator> ().triggers);
	}

	[Fact]
	public void KillingTheEnemyWinsUnlocksTheNextLevelAndSavesIt ()
	{
		var game = StartLevel1 (out _);
		// TakeDamage(50) equals the full health, so the enemy dies without any match being played;
		// the long wait covers the death and the reward.
		Enemy.StartCoroutine (Enemy.TakeDamage (50));
		game.Run ("wait 15");
		Assert.Contains ("Die", GameObject.FindGameObjectWithTag ("Enemy").GetComponent<Animator> ().triggers);
		// Level 1's limb, journal slot 8, pops up beside LAK and goes after a click; then the win window opens.
		GameObject reward = GameObject.Find ("Journal part 8(Clone)");
		Assert.True (reward.activeSelf);
		// A tap anywhere dismisses the limb reward, after which the win window is drawn.
		string shown = game.Run ("tap 10 10", "wait 3");
		Assert.False (reward.activeSelf);
		Assert.Contains ("Window winScreen\n  Button nextLevelButton\n  Button collectionButton\n  Button menuButton", shown);
		// Winning unlocks level 2 in memory and in PlayerPrefs, and records limb slot 8 as
		// collected.
		Assert.True (StaticVariables.levelsUnlocked [2]);
		Assert.Equal (1, PlayerPrefs.GetInt ("level2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("limb8"));
		Assert.DoesNotContain (game.Log, line => line.StartsWith ("Exception:"));
	}

	[Fact]
	public void PauseOpensItsWindowAndContinueGoesBackToTheBoard ()
	{
		var game = StartLevel1 (out _);
		// Pausing stops the clock with timeScale 0; continue sets it back to 1 and the pause
		// window is no longer drawn.
		Assert.Contains ("Window pauseScreen", game.Run ("press Pause_Icon"));
		Assert.Equal (0, Time.timeScale);
		game.Run ("click continueButton");
		Assert.Equal (1, Time.timeScale);
		Assert.DoesNotContain (GUI.drawn, c => c.style == "pauseScreen");
	}

	[Fact]
	public void AMatchThrowsLimbPiecesShowsTheDamageAndMakesLakReact ()
	{
		var game = StartLevel1 (out _);
		var (x, y) = SwipeRight (true);
		game.Run ("swipe " + x + " " + y + " right");
		// LAK reacts at once to the matching swipe, before any frames have run, with one of three
		// bool parameters.
		Animator lak = GameObject.Find ("LAK").GetComponent<Animator> ();
		Assert.Contains (lak.bools.Keys, k => k == "IsTalking" || k == "IsLaughing" || k == "IsSurprised");
		// Forty frames give the thrown limbs and the damage text time to appear; the later wait
		// lets the limbs finish and be removed.
		game.Frames (40);
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("ThrownLimb"));
		Assert.Contains (UnityEngine.Object.FindObjectsOfType (typeof (TextMesh)), t => t.name.StartsWith ("Damage "));
		game.Run ("wait 6");
		Assert.Empty (GameObject.FindGameObjectsWithTag ("ThrownLimb"));
	}

	[Fact]
	public void PausedThrownLimbsHoldStillAndGoOnAfterContinue ()
	{
		var game = StartLevel1 (out _);
		var (x, y) = SwipeRight (true);
		game.Run ("swipe " + x + " " + y + " right");
		game.Frames (40);
		// One piece of a thrown limb is tracked: while frozen its position must not change, and
		// after continue it must move again.
		Transform piece = GameObject.FindGameObjectWithTag ("ThrownLimb").transform.GetChild (0);
		game.Run ("press Pause_Icon");
		Assert.True (LimbThrowingPieceBehavior.freeze);
		Vector3 held = piece.position;
		game.Run ("wait 2");
		Assert.Equal (held, piece.position);
		game.Run ("click continueButton");
		Assert.False (LimbThrowingPieceBehavior.freeze);
		Assert.NotEqual (held, piece.position);
	}

	[Fact]
	public void TheLoseWindowsRestartPlaysTheLevelAgainFromTheStart ()
	{
		var game = StartLevel1 (out _);
		// Only two blocks of different colours are given to Leave, so no three can match and
		// CheckForLoseCondition has a losing board to find.
		Leave ((0, 0, StaticVariables.BlockColor.Yellow), (1, 0, StaticVariables.BlockColor.Blue));
		Board.CheckForLoseCondition ();
		Assert.Contains ("Window loseScreen", game.Run ("wait 1"));
		// The loss is recorded as an analytics event in mixpanel.log under Player.DataPath.
		Assert.Contains ("\"winlose\":\"Lost\"", System.IO.File.ReadAllText (System.IO.Path.Combine (Player.DataPath, "mixpanel.log")));
		// Restart rebuilds the full 36-block board and the enemy's 50 health, closes every window
		// and logs a levelRestarted event.
		game.Run ("click restartButton");
		Assert.Equal (36, Board.CountBlocksOnBoard ());
		Assert.Equal (50, Enemy.health);
		Assert.DoesNotContain (GUI.drawn, c => c.kind == "Window");
		Assert.Contains ("\"event\":\"levelRestarted\",\"properties\":{", System.IO.File.ReadAllText (System.IO.Path.Combine (Player.DataPath, "mixpanel.log")));
	}

	[Fact]
	public void ThePauseMenusSettingsMuteAndSetTheVolumeAndCloseSavesThem ()
	{
		var game = StartLevel1 (out _);
		// From the pause menu, settingsButton opens a window named "window"; slider 2 is the music
		// volume, as volumeBGM holding 0.2 shows.
		Assert.Contains ("Window window", game.Run ("press Pause_Icon", "click settingsButton"));
		game.Run ("click soundButton", "slider 2 0.2", "click closeButton");
		Assert.True (GameObject.FindGameObjectWithTag ("FXPlayer").GetComponent<AudioSource> ().mute);
		// Compared to three decimal places, since the saved float may not be exactly 0.2.
		Assert.Equal (0.2f, PlayerPrefs.GetFloat ("volumeBGM"), 3);
		// Closing the settings returns to the pause window, not to the board.
		Assert.Contains (GUI.drawn, c => c.style == "pauseScreen");
	}

	[Fact]
	public void AComboOfLimbsMultipliesTheDamageAndShowsItsName ()
	{
		var game = StartLevel1 (out _);
		// Every limb on the board is made an arm, so any match is made only of arms and must form
		// an arm combo.
		foreach (LimbBehavior limb in Object.FindObjectsOfType (typeof (LimbBehavior))) limb.limb = StaticVariables.LimbType.Arm;
		var (x, y) = SwipeRight (true);
		string shown = game.Run ("swipe " + x + " " + y + " right", "wait 1");
		// Three arms make Skin & Bones (x1.5), four Costs An Arm (x2), five High Five (x3): at least 3 x 0.8 x 1.5,
		// rounded to 4, where three limbs alone make 2.
		Assert.Matches ("arm[345]\\(Clone\\): (Skin & Bones|Costs An Arm...|High Five)", shown);
		Assert.Contains ("sound FXPlayer: comboFX", shown);
		// Health of at most 46 means at least 4 damage was dealt from the starting 50, which only
		// a combo reaches.
		Assert.True (Enemy.health <= 46);
	}

	[Fact]
	public void TheInfoPanelShowsTheEnemyAndATapTurnsItToThePowerUps ()
	{
		// The info panel first shows the enemy; each press flips it between the enemy and the
		// power-ups, and GetIsDown reports the flipped state.
		var game = StartLevel1 (out string shown);
		Assert.Contains ("EnemyTitle: GEORGE", shown);
		Assert.Contains ("EnemyTitle: POWERUPS", game.Run ("press InfoWindow"));
		Assert.True (GameInfoWindow.GetIsDown ());
		Assert.Contains ("EnemyTitle: GEORGE", game.Run ("press InfoWindow"));
	}

	[Theory]
	[InlineData (1, "ClearRowAttack")]
	[InlineData (2, "ClearColumnAttack")]
	[InlineData (3, "ClearSawTooth")]
	[InlineData (4, "ClearRandomSquare")]
	[InlineData (5, "DeadRandomBlocks")]
	[InlineData (6, "ClearCrossAttack")]
	[InlineData (7, "ClearRandomBlocks")]
	[InlineData (8, "BossAttack")]
	[InlineData (9, "BossAttack")]
	public void EachLevelsEnemyAttacksTheBoardWithItsOwnAttackWhenItsCountRunsOut (int level, string attack)
	{
		// Each level's enemy carries its own attack component, checked by type name; levels 8 and
		// 9 share BossAttack.
		var game = StartLevel (level, out _);
		Assert.Equal (attack, Enemy.GetComponent<EnemyAttackBehavior> ().GetType ().Name);
		// attackEvery non-matching turns bring the counter to zero, and the extra wait lets the
		// attack finish.
		for (int turn = Enemy.attackEvery; turn > 0; turn--) {
			var (x, y) = SwipeRight (false);
			game.Run ("swipe " + x + " " + y + " right", "wait 2");
		}
		game.Run ("wait 4");
		Assert.Equal (1, GamePlayScript.numEnemyAttack);
		// Attacks either remove blocks or turn some blocks Dead, so either result counts as the
		// board having been hit.
		Assert.True (Board.CountBlocksOnBoard () < 36 || Colours ().Cast<StaticVariables.BlockColor> ().Contains (StaticVariables.BlockColor.Dead));
	}

	[Fact]
	public void Level2sSpiderBatCriesOutWhenHit ()
	{
		var game = StartLevel (2, out _);
		var (x, y) = SwipeRight (true);
		// Level 2's enemy plays getHitSFX when a match hurts it.
		Assert.Contains ("sound FXPlayer: getHitSFX", game.Run ("swipe " + x + " " + y + " right", "wait 2"));
	}

	[Fact]
	public void ASwipeMovesABlockIntoAnEmptyCellBesideIt ()
	{
		var game = StartLevel1 (out _);
		// A matching swipe is played first and left to clear, so that the board has an empty cell.
		var (mx, my) = SwipeRight (true);
		game.Run ("swipe " + mx + " " + my + " right", "wait 4");
		// x only runs to 4, so x + 1 stays inside the six columns; First throws if the clearing
		// left no block with an empty cell to its right.
		var cell = Enumerable.Range (0, 5).SelectMany (x => Enumerable.Range (0, 6).Select (y => (x, y)))
			.First (c => Board.mainBoard [c.x, c.y] != null && Board.mainBoard [c.x + 1, c.y] == null);
		Transform block = Board.mainBoard [cell.x, cell.y];
		int counter = Enemy.attackCounter;
		game.Run ("swipe " + cell.x + " " + cell.y + " right", "wait 3");
		// The block's own boardPosn and the board array both have to show the move, and moving
		// into an empty cell still costs a turn.
		Assert.Equal (cell.x + 1, (int)block.GetComponent<TopLevelBlock> ().boardPosn.x);
		Assert.Same (block, Board.mainBoard [cell.x + 1, (int)block.GetComponent<TopLevelBlock> ().boardPosn.y]);
		Assert.Equal (counter - 1, Enemy.attackCounter);
	}
}
