/*
 * Enumerates enemy attack kinds; the final member's value, 11, counts the entries before it.
 */
using UnityEngine;

public enum EnemyAttackType
{
	ClearRandomSquare2,
	ClearRowAttack,
	ClearCrossAttack,
	ClearRandomSquare3,
	ClearColumnAttack,
	ClearSawTooth,
	ClearRandomBlocks6,
	ClearRandomBlocks8,
	DeadRandomBlocks6,
	DeadRandomBlocks8,
	Random,
	NUMBER_ENEMY_ATTACKS_TYPES
}
