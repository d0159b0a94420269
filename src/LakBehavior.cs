using UnityEngine;
using System.Collections;

/// <summary>
/// LAK, the character beside the board, reacting to the battle through his Animator.
/// </summary>
public class LakBehavior : MonoBehaviour
{
	/// <summary>
	/// Hmm is the first value, so it is what default gives.
	/// </summary>
	public enum LakAnimation
	{
		Hmm, Laugh, Surprise, Scared, Sheepish
	}

	/// <summary>
	/// The Animator bool that plays the animation.
	/// </summary>
	public static string Description(LakAnimation animation)
	{
		switch (animation)
		{
			case LakAnimation.Laugh:
				return "IsLaughing";
			case LakAnimation.Surprise:
				return "IsSurprised";
			case LakAnimation.Scared:
				return "IsScared";
			case LakAnimation.Sheepish:
				return "IsSheepish";
			default:
				return "IsTalking";
		}
	}

	public IEnumerator PlayLakAnimation(string description)
	{
		Animator animator = GetComponent<Animator>();
		animator.SetBool(description, true);
		yield return new WaitForSeconds(1.5f);
		animator.SetBool(description, false);
	}
}
