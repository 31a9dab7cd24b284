using UnityEngine;

/// <summary>
/// Undoes a pause: time runs again, as ButtonUnPauseGame does it.
/// </summary>
public static class PauseGame
{
	public static void UnPause(){
		Time.timeScale = 1;
	}
}
