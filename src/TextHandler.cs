/*
 * Fades a TextMesh from its starting color to fully transparent over duration seconds, then
 * destroys its object.
 */
using UnityEngine;
using System.Collections;

public class TextHandler : MonoBehaviour {

	private float duration;
	private float accumTime;

	private Color colorStart;
	private Color colorEnd;
	private TextMesh textMesh;
	public void setDuration(float time)
	{
		duration = time;
	}
	void Start () {
		textMesh = GetComponent<TextMesh> ();
		colorStart = textMesh.color;
		colorEnd = new Color (colorStart.r, colorStart.g, colorStart.b, 0.0f);
		StartCoroutine (fade ());


	}


	IEnumerator fade()
	{
		while (true) {
			accumTime += Time.deltaTime;
			textMesh.color = Color.Lerp (colorStart, colorEnd, accumTime/duration);
			// If setDuration was never called, duration is zero, the ratio is infinite on the
			// first frame, and the object is destroyed at once.
			if ((accumTime / duration) > 1) {
				Destroy (gameObject);
				break;
			}
			yield return null;
		}
	}
}
