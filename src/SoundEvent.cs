/*
 * Wraps the name of a sound and plays it when Run is called. The constructor stores the name and
 * looks up the SoundManager again. It writes the result to a static field, so every instance uses
 * the manager found by the latest construction. Run compares the name against fixed strings and
 * calls the matching SoundManager method.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEvent : GameEvent
{
	internal string _sound;
	protected static SoundManager _soundManager;

	private static Dictionary<string, int> dy;

	/// <summary>
	/// Initializes a new instance of the <see cref="SoundEvent"/> class.
	/// </summary>
	/// <param name="sound">Sound to Run</param>
	public SoundEvent(string sound) 
	{
		// The lookup happens on every construction, and it needs an object tagged SoundManager to
		// be present at that moment.
		_soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		_sound = sound;
	}

	public override void Run()
	{
		// The match is exact and case-sensitive. A name with no case does nothing at all.
		switch (_sound) 
		{
			case "ButtonClickFX":
				_soundManager.PlayButtonClickFX ();
				break;
			case "MenuPopupFX":
				_soundManager.PlayMenuPopupFX ();
				break;
			case "ScrollFX":
				_soundManager.PlayScrollFX ();
				break;
			case "MatchFX":
				_soundManager.PlayMatchFX ();
				break;
			case "BlockClearFX":
				_soundManager.PlayBlockClearFX ();
				break;
			case "ComboFX":
				// ComboFX always passes 0 as the argument.
				_soundManager.PlayComboFX (0);
				break;
			case "LevelClearFX":
				_soundManager.PlayLevelClearFX ();
				break;
			case "BlockFallFX":
				// BlockFallFX calls the setup method, not a play method.
				_soundManager.SetupBlockFallFX ();
				break;
			case "BlockSwapFX":
				_soundManager.PlayBlockSwapFX ();
				break;
			case "EnemyDamageFX":
				_soundManager.PlayEnemyDamageFX ();
				break;
			case "PlayerDamageFX":
				_soundManager.PlayPlayerDamageFX ();
				break;
			case "EnemyAttackFX":
				_soundManager.PlayEnemyAttackFX ();
				break;
			case "EnemyBuzzAttackFX":
				_soundManager.PlayEnemyBuzzAttackFX ();
				break;
			case "EnemyGetHitFX":
				_soundManager.PlayEnemyGetHitFX ();
				break;
			case "EnemyIdleFX":
				_soundManager.PlayEnemyIdleFX ();
				break;
			case "EnemyAboutToAttackFX":
				_soundManager.PlayEnemyAboutToAttackFX ();
				break;
			case "EnemyLockOnFX":
				_soundManager.PlayEnemyLockOnFX ();
				break;
			case "AmazingVO":
				_soundManager.PlayAmazingVO ();
				break;
			case "InterestingVO":
				_soundManager.PlayInterestingVO ();
				break;
			case "AnotherFriendVO":
				// The event name and the method name are spelled differently.
				_soundManager.PlayAnotherFreindVO ();
				break;
			case "HowDidYouVO":
				_soundManager.PlayHowDidYouVO ();
				break;
			case "MenuBGM":
				_soundManager.PlayMenuBGM ();
				break;
			case "LevelSelBGM":
				_soundManager.PlayLevelSelBGM ();
				break;
			case "BattleBGM":
				_soundManager.PlayBattleBGM ();
				break;
			case "HelloVO":
				_soundManager.PlayHelloVO();
				break;
			case "UhHuhVO":
				_soundManager.PlayUhHuhVO();
				break;
			case "WhimperVO":
				_soundManager.PlayWhimperVO();
				break;
			case "OhNoVO":
				_soundManager.PlayOhNoVO();
				break;
			case "YeahVO":
				_soundManager.PlayYeahVO();
				break;
			case "ToastyVO":
				_soundManager.PlayToastyVO();
				break;
				
			
		}
	}
}
