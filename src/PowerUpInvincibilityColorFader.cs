/*
 * Tints the sprite while Player.invincibilityEnabled is set, and resets it to white otherwise.
 */
using UnityEngine;

public class PowerUpInvincibilityColorFader : MonoBehaviour {

	public Color colorStart = Color.white;
	public Color colorEnd = Color.green;
	public float duration = 0.1f;

	private SpriteRenderer _spriteRenderer;


	void Start () {
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update () {
		if (Player.invincibilityEnabled) {
			
			// PingPong moves between 0 and duration, so t swings from 0 to 1 and back; with
			// duration 0.1, one full swing takes 0.2 seconds.
			float t = Mathf.PingPong(Time.time, duration) / duration;
			_spriteRenderer.color = Color.Lerp(colorStart,colorEnd,t);
		} else {
			_spriteRenderer.color = Color.white;
		}		

	}

}
