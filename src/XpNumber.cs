using UnityEngine;

/// <summary>
/// Sits on the "+N XP" popup spawned from the "Projectiles" pool: shows the amount gained or lost,
/// then goes back to the pool by itself.
/// </summary>
public class XpNumber : MonoBehaviour {

	public TextMesh xpText;
	public float DespawnInSeconds = 1.0f;

	public void UpdateGetXP(int amount){
		Show("+" + amount + " XP");
	}

	// Loss amounts already arrive negative.
	public void UpdateLoseXP(int amount){
		Show(amount + " XP");
	}

	void Show(string text){
		xpText.text = text;
		PathologicalGames.PoolManager.Pools["Projectiles"].Despawn(transform, DespawnInSeconds);
	}
}
