/*
 * Draws a smoothed frame rate in white at the top left, averaging the frame time in Update and
 * drawing it in OnGUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime = 0.0f;

	void Update()
	{
		// Moves 10% toward the unscaled frame time: 0.02 followed by a 0.03 frame gives 0.021,
		// which is shown truncated as 47.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		float fps = (int)(1.0f / deltaTime);
		string text = fps.ToString();
		GUI.Label(rect, text, style);
	}
}
