/*
 * Enumerates enemy prefabs; the final member's value, 11, counts the preceding entries.
 */
using UnityEngine;

public enum EnemyPrefab {
	BigZombie,
	AlphaPig,
	Mermaid,
	Spiderman,
	AlphaPigBlue,
	BigZombieGreen,
	SpidermanPurple,
	MermaidRed,
	SpiderBat,
	HoverHead,
	Minotaur,
	BigBossGuy,
	NUMBER_ENEMY_PREFAB
}
