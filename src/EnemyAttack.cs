/*
 * Not a MonoBehaviour, so Unity never calls its empty Start or Update.
 */
using UnityEngine;

public class EnemyAttack {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
