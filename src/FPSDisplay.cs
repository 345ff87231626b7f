/*
 * Shows the last frame's time in milliseconds and its frame rate at the top left, e.g. "16.7 ms
 * (60 fps)".
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	float deltaTime;
	float fps;
	
	// Update is called once per frame
	void Update () 
	{
		deltaTime = Time.deltaTime;
		fps = 1.0f / Time.deltaTime;
	}

	void OnGUI()
	{
		int w = Screen.width;
		int h = Screen.height;

		GUIStyle style = new GUIStyle ();

		Rect rect = new Rect (0f, 0f, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// The font is 4% of screen height in integer math, e.g. 1080 gives 43.
		style.fontSize = h * 4 / 100;
		style.normal.textColor = new Color (1f, 1f, 1f, 1f);

		float msec = deltaTime * 1000.0f;

		string text = string.Format ("{0:0.0} ms ({1:0.} fps)", msec, fps);

		GUI.Label (rect, text, style);

	}
}
