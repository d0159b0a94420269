/*
 * Enumerates enemy sound sets; the final member's value, 8, counts the others.
 */
using UnityEngine;

public enum EnemyAudio {
	spiderBat,
	zombie,
	alphaPig,
	mermaid,
	spiderman,
	hoverHead,
	minotaur,
	boss,
	NUMBER_ENEMY_AUDIO
};
