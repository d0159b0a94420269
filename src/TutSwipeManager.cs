/*
 * Turns single-finger touches into tutorial swipes. A touch that begins on a selectable block
 * selects it. When the touch ends, the larger of the horizontal and vertical travel picks the
 * direction of a TutSwipeEvent. Input is ignored while matches clear, a block slides into an empty
 * cell, or the enemy attacks.
 */
using UnityEngine;

public class TutSwipeManager : SwipeManager
{	
	protected override void Update()
	{
		if(GameLogicEvent.isClearingMatches || boardBehavior.isSwappingToBlankSpace || enemyBehavior.isAttacking)
		{
			return;
		}

		if (Input.touchCount > 0)
		{
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); //gives us a ray to test to see if it hit something
			Touch t = Input.touches[0];

			switch (t.phase)
			{
				//When touch begins, make sure you record the starting posn and time
				case TouchPhase.Began:
					testString = "Began";
					// The ray reaches 50 units and must hit an object tagged Block; blocks whose
					// canBeSelected is false are not selected.
					if (Physics.Raycast(ray, out hit, 50) && hit.collider.gameObject.tag == "Block")
					{
						//THIS IS A TEMP PROPERTY GIVING US THE HIT OBJECT'S STATS
						TopLevelBlock tlb = hit.collider.gameObject.GetComponent<TopLevelBlock>();
						if (tlb.canBeSelected)
						{
							TopLevelBlock.select = hit.collider.gameObject.transform;
						}
					}
					lastSwipe = SwipeDirection.None;
					lastSwipeTime = 0;
					startPos = t.position;
					startTime = Time.time;
					break;

				case TouchPhase.Moved:
					testString = "Moved";
					break;

				case TouchPhase.Ended:
					testString = "Ended";
					// Each distance is the absolute difference along one axis; a touch from (100,
					// 100) to (180, 120) gives horDis 80 and verticalDis 20, a right swipe if 80
					// exceeds minSwipeDist.
					float verticalDis = (new Vector3(0, t.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
					float horDis = (new Vector3(0, t.position.x, 0) - new Vector3(0, startPos.x, 0)).magnitude;

					validSwipe = false;
					if ((verticalDis > minSwipeDist || horDis > minSwipeDist) && TopLevelBlock.select != null)
					{
						validSwipe = true;
						TopLevelBlock tlb = TopLevelBlock.select.gameObject.GetComponent<TopLevelBlock>();
						// When both distances are equal neither branch runs, so lastSwipe stays
						// None and the selection is dropped below.
						if (verticalDis > horDis)
						{
							testString += " VERTICAL SWIPE!";
							float sign = Mathf.Sign(t.position.y - startPos.y);
							if (sign > 0.0f)
							{
								lastSwipe = SwipeDirection.Up;
								GlobalQueue.Enqueue(new TutSwipeEvent(lastSwipe, tlb.boardPosn), GlobalQueue.gameLogicQueue);
							}
							else if (sign < 0.0f)
							{
								lastSwipe = SwipeDirection.Down;
								GlobalQueue.Enqueue(new TutSwipeEvent(lastSwipe, tlb.boardPosn), GlobalQueue.gameLogicQueue);
							}

							lastSwipeTime = Time.time;
						}
						if (verticalDis < horDis)
						{
							testString += " HORIZONTAL SWIPE!";
							float sign = Mathf.Sign(t.position.x - startPos.x);
							if (sign > 0.0f)
							{
								lastSwipe = SwipeDirection.Right;
								GlobalQueue.Enqueue(new TutSwipeEvent(lastSwipe, tlb.boardPosn), GlobalQueue.gameLogicQueue);
							}
							else if (sign < 0.0f)
							{
								lastSwipe = SwipeDirection.Left;
								GlobalQueue.Enqueue(new TutSwipeEvent(lastSwipe, tlb.boardPosn), GlobalQueue.gameLogicQueue);
							}
							lastSwipeTime = Time.time;
						}
					}
					// The selection survives only when a swipe event was queued, which then reads
					// and clears it.
					if (lastSwipe == SwipeDirection.None)
					{
						TopLevelBlock.select = null;
					}
					break;
			}
		}
	}
}
