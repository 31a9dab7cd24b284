/*
 * Holds Animator parameter IDs, each hashed once from its name, so animator calls can pass the int
 * instead of a string.
 */
using UnityEngine;

public static class AnimatorPropertyKeys
{
	public static readonly int Moving = Animator.StringToHash("Moving");
	public static readonly int Blink = Animator.StringToHash("Blink");
	public static readonly int Fire = Animator.StringToHash("Fire");
	public static readonly int FireKnife = Animator.StringToHash("FireKnife");
	public static readonly int GameOver = Animator.StringToHash("game over");
	public static readonly int IsLevelComplete = Animator.StringToHash("IsLevelComplete");
}
