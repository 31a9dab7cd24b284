/*
 * On each entry into an animator state, writes a random multiplier between randomMin and randomMax
 * to the animator's FudgeFactor float.
 */
using UnityEngine;

public class RandomFudgeFactor : StateMachineBehaviour {

	public float randomMin = 0.8f;
	public float randomMax = 1.2f;

	public override void  OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		float multiplier = Random.Range(randomMin, randomMax);
		animator.SetFloat("FudgeFactor", multiplier);
	}
}
