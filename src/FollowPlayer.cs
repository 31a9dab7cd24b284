/*
 * Each frame, snaps this object to the position of the object tagged "Player" that was found once
 * in Start.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	private GameObject findPlayer;

	void Start()
	{
		findPlayer = GameObject.FindWithTag("Player");
	}

	void Update()
	{
		transform.position = findPlayer.transform.position;
	}
}
