/*
 * Shows a start countdown on a GUIText. After delay it blinks "Ready", then shows "GO", spawns a
 * shockwave, holds it, fades it out and destroys its own object. Timing uses realtimeSinceStartup
 * rather than deltaTime, so it keeps running when Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ReadyGoTextHandler : MonoBehaviour {

	GUIText myGUIText;
	Color oriColor;

	public float delay; // delay time for popping text after touch
	public float duration;
	public GameObject shockwave;


	// Use this for initialization
	void Start () {
		myGUIText = GetComponent<GUIText> ();
		// Scales the font size by Screen.width / 538, so a 1076-pixel-wide screen doubles it.
		myGUIText.fontSize = Mathf.RoundToInt (myGUIText.fontSize * Screen.width / 538);
		oriColor = myGUIText.color;

		StartCoroutine (Flickering ());

	}


	IEnumerator Flickering()
	{
		//wait by delay time
		float start = Time.realtimeSinceStartup;
		while ((Time.realtimeSinceStartup - start) < delay)
			yield return null;
			
		bool exit = false;
		float accumTime = 0f;
		// Elapsed time is built from frame-to-frame differences of the real clock, and the
		// timestamp is reset after each wait so the wait itself is not counted.
		float previousTimeStamp = 0f;
		int count = 0;

		Color colorEnd = new Color (oriColor.r, oriColor.g, oriColor.b, 0.25f);
		Color colorStart = new Color (oriColor.r, oriColor.g, oriColor.b, 1f);
		myGUIText.text = "Ready";
		previousTimeStamp = Time.realtimeSinceStartup;
		while (!exit) {
			// Each half-blink takes duration/5 and swaps the start and end colors, so count
			// reaches 5 after five halves, one full duration of swinging between full and quarter
			// opacity.
			if (count == 5) {
				colorEnd = new Color (oriColor.r, oriColor.g, oriColor.b, 0f);
				colorStart = new Color (oriColor.r, oriColor.g, oriColor.b, 1f);
				accumTime = 0f;
				myGUIText.text = "GO";
				myGUIText.color = colorStart;
				Vector3 tempPos = new Vector3 (0, 0, -0.15f);
				Object.Instantiate (shockwave, tempPos, Quaternion.identity);

				// Before it fades away, 'GO' is legible for a little while.
				start = Time.realtimeSinceStartup;
				while ((Time.realtimeSinceStartup - start) < 0.5f)
					yield return null;
				previousTimeStamp = Time.realtimeSinceStartup;
				while (!exit) {
					accumTime += Time.realtimeSinceStartup - previousTimeStamp;
					Color col = Color.Lerp (colorStart, colorEnd, (accumTime / (duration / 2f)));
					myGUIText.color = col;
					if (accumTime >= (duration/2f)) {
						exit = true; // end of this sequence
						Destroy (gameObject);
						yield break;
					}
					previousTimeStamp = Time.realtimeSinceStartup;
					yield return null;
				}//while(!exit)
			}//if(count==5)

			accumTime += Time.realtimeSinceStartup - previousTimeStamp;
			Color color = Color.Lerp (colorStart, colorEnd, (accumTime / (duration / 5f)));
			myGUIText.color = color;
			if (accumTime >= (duration / 5f)) {
				Color middle = colorEnd;
				colorEnd = colorStart;
				colorStart = middle;
				accumTime = 0f; //reset
				count++;
			}
			previousTimeStamp = Time.realtimeSinceStartup;
			yield return null; // return the control
		}//while(!exit)
	}//IEnumerator Flickering()

}
