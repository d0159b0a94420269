using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one queued event per frame from each queue; gravity and game logic are each gated by the
/// static flag of the event that is running.
/// </summary>
public class GlobalQueue : MonoBehaviour {

	public static Queue<GameEvent> gravityQueue = new Queue<GameEvent>();
	public static Queue<GameEvent> gameLogicQueue = new Queue<GameEvent>();
	public static Queue<GameEvent> soundQueue = new Queue<GameEvent>();
	public static Queue<GameEvent> animationQueue = new Queue<GameEvent>();
	public static Queue<GameEvent> matchSpawnQueue = new Queue<GameEvent>();
	public static List<GameEvent> tutorialQueue = new List<GameEvent>();
	
	private Transform[,] mainBoard;
	private BoardBehavior boardBehavior;

	void Start () {
		mainBoard = gameObject.GetComponent<BoardBehavior>().mainBoard;
		boardBehavior = gameObject.GetComponent<BoardBehavior>();
	}

	/// <summary>
	/// Order matters: gravity is advanced before game logic, so a game-logic event never starts in
	/// a frame where a gravity event was just started.
	/// </summary>
	void Update () 
	{
		//if there is a gravity event in the queue and no gravity is running,
		//run the next one
		if (gravityQueue.Count > 0 && !GravityEvent.isGravityOn) {
			gravityQueue.Dequeue().Run();
		}

		/*
		 * Gravity bug checker 
		 */
		var madeShift = true;
		// Diagnostic only: every occupied cell should sit with its y equal to the empty space
		// below it; an error is logged only when nothing is falling, clearing or attacking.
		for (int y = boardBehavior.boardHeight - 1; y >= 0 ; y--) {
			for (int x = 0; x < boardBehavior.boardWidth; x++) {
				if (mainBoard[x, y] != null) {
					var blok = mainBoard[x, y].gameObject;
					var localBlock = blok.GetComponent<TopLevelBlock>();
					var lengthToFloor = localBlock.CountSpaceBelow();

					//if we did not stop at the right spot, then there is a gravity bug somewhere
					if (lengthToFloor != localBlock.boardPosn.y) {
						madeShift = false;
					}
				}
			}
		}

		if (!madeShift && !GravityEvent.isGravityOn && !GameLogicEvent.isClearingMatches &&
		    !GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> ().isAttacking) {
			Debug.LogError("Gravity bug still happens!");
		}
		//if there is a game logic event in the queue and no game logic is running,
		//run the next one
		if (gameLogicQueue.Count > 0 && !GameLogicEvent.isDoingGameLogic && !GameLogicEvent.isClearingMatches) {
			gameLogicQueue.Dequeue().Run();
		}

		if(soundQueue.Count > 0)
		{
			soundQueue.Dequeue().Run();
		}

		if(animationQueue.Count > 0)
		{
			animationQueue.Dequeue().Run();
		}


	}
	
	//queue runner
	private IEnumerator StartQueue(Queue<GameEvent> que) {
		yield break;
	}
	/// <summary>
	/// Convenience function, please don't use in Update()
	/// </summary>
	/// <param name="ge">GameEvent to enqueue</param>
	public static GameEvent Enqueue(GameEvent ge, Queue<GameEvent> queue) 
	{
		// A null queue gets a fresh local queue, so the event is stored in no queue the caller can
		// reach.
		if (queue == null) 
		{
			queue = new Queue<GameEvent>();
		}
		
		queue.Enqueue(ge);
		return ge;
	}

	/// <summary>
	/// Convenience function, please don't use in Update()
	/// </summary>
	/// <param name="queue">Queue to dequeue from</param>
	public static GameEvent Dequeue(Queue<GameEvent> queue) 
	{
		if (queue.Count > 0) 
		{
			return queue.Dequeue();
		}
		// Returns null on an empty queue instead of throwing.
		return null;
	}

	/// <summary>
	/// The tutorial list is cleared along with the queues.
	/// </summary>
	public static void ClearAllQueues()
	{
		gravityQueue.Clear();
		gameLogicQueue.Clear();
		soundQueue.Clear();
		animationQueue.Clear();
		matchSpawnQueue.Clear();
		tutorialQueue.Clear();
	}

}
