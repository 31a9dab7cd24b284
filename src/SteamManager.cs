using UnityEngine;
using Steamworks;

/// <summary>
/// Connects the game to Steam: starts the Steam API once, keeps itself across scenes and runs
/// Steam's callbacks every frame, which is how SteamStatsAndAchievements hears its results.
/// </summary>
public class SteamManager : MonoBehaviour
{
	private static SteamManager s_instance;
	private bool m_bInitialized;

	public static bool Initialized {
		get { return s_instance != null && s_instance.m_bInitialized; }
	}

	void Awake(){
		if (s_instance != null) {
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		m_bInitialized = SteamAPI.Init();
	}

	void Update(){
		if (m_bInitialized)
			SteamAPI.RunCallbacks();
	}
}
