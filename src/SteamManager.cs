using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam API once for the whole run and, every frame, hands Steam's results to their
/// callbacks; SteamStatsAndAchievements asks nothing of Steam until Initialized is true.
/// </summary>
public class SteamManager : MonoBehaviour
{
	// The manager that started Steam. It is kept across scene loads, so a later scene's manager
	// finds it and steps aside.
	private static SteamManager running;

	public static bool Initialized {
		get { return running != null; }
	}

	void Awake(){
		if (Initialized) {
			Destroy(gameObject);
			return;
		}
		if (SteamAPI.Init()) {
			running = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Update(){
		if (running == this)
			SteamAPI.RunCallbacks();
	}
}
