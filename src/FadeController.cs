using UnityEngine;

/// <summary>
/// Full-screen fade drawn over the scene. A scene starts clear; BeginFade(1) darkens it to black and
/// BeginFade(-1) clears it again. It runs on unscaled time, so it goes on while Time.timeScale is 0.
/// </summary>
public class FadeController : MonoBehaviour {

	// Alpha per second, so 0.8 takes 1.25 s from clear to black.
	public float fadeSpeed = 0.8f;

	private float alpha = 0f;
	private int fadeDir = -1;

	void Update () 
	{
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.unscaledDeltaTime);
	}

	void OnGUI ()
	{
		if (alpha > 0f) {
			GUI.color = new Color (0f, 0f, 0f, alpha);
			GUI.depth = -1000;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Texture2D.blackTexture);
		}
	}

	/// <summary>
	/// Starts the fade, 1 toward black and -1 back to clear, and returns its speed: a full fade lasts
	/// 1/speed seconds.
	/// </summary>
	public float BeginFade (int direction)
	{
		fadeDir = direction;
		return fadeSpeed;
	}
}
