using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour
{
	private SpriteRenderer _spriteRenderer;

	public Color colorStart = new Color(1f, 1f, 1f, 1f);
	public Color colorEnd = new Color(1f, 1f, 1f, 0f);

	public float duration = 0.1f;

	public float startFading = 3.5f;

	void Awake ()
	{
		_spriteRenderer = GetComponent<SpriteRenderer> ();

		StartCoroutine(blinkManager());
	}

	void Update()
	{
		// Calculate the new ratio using the PingPongperiod from (0 to duration and back)
		float ratio = Mathf.PingPong(Time.time, duration) / duration;

		// Set the color by lerping between start and end based on the ratio.
		_spriteRenderer.color = Color.Lerp(colorStart, colorEnd, ratio);	
	}

	/// <summary>
	/// After startFading seconds this only restores the default colours; it does not stop the
	/// blinking.
	/// </summary>
	private IEnumerator blinkManager()
	{
		yield return new WaitForSeconds(startFading);
		colorStart = new Color(1f, 1f, 1f, 1f);
		colorEnd = new Color(1f, 1f, 1f, 0f);
	}
}
