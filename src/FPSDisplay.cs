/*
 * Draws a smoothed frame rate in the top-left corner. Each frame moves the average 10% toward the
 * latest frame time.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;

	void Update()
	{
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(18, 8, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = 64;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		// Only argument 1 is printed, rounded to a whole number. Example: an average frame time of
		// 0.0167 s shows "60 FPS".
		string text = string.Format("{1:0.} FPS", msec, fps);
		GUI.Label(rect, text, style);
	}
}
