using UnityEngine;

/// <summary>
/// Milestone banner that scales its font with screen width, fades towards colorEnd and spawns a
/// shock wave.
/// </summary>
public class BigComboHandler : MonoBehaviour {

	public string combo;
	public GameObject shockWave;

	/* we want the final font on screen size would be the
	 * same independent on the game resolution.
	 * the target font size here computes 
	 * based on the resolution the game developed
	 * (533 x 300)
	 */
	public int expectedFontSize;

	int oriFontSize;
	public float duration;
	float accumTime;

	Color colorStart;
	public Color colorEnd;

	GUIText myGUIText;

	void Start () {

		Debug.Log ("default width:" + Screen.width);
		//getting GUIText component
		myGUIText = GetComponent <GUIText>();

		//get font size
		oriFontSize = myGUIText.fontSize;
		// Sizes are authored for a 533-pixel-wide screen; at width 1066 a size of 20 becomes 40.
		oriFontSize = Mathf.RoundToInt (oriFontSize * Screen.width / 533);
		expectedFontSize = Mathf.RoundToInt(expectedFontSize * Screen.width / 533);
		colorStart = myGUIText.color;

		//set text to GUIText
		myGUIText.text = combo + "\ncombo";



		//shock wave effect
		Vector3 offset = new Vector3 (0, 0, -0.15f); //setup an offset so the effect won't be too close to camera
		Instantiate (shockWave, offset, Quaternion.identity);
	}

	// Update is called once per frame
	void Update () {

		accumTime += Time.deltaTime;

		//Update the font color (alpha)
		Color newColor = Color.Lerp (colorStart, colorEnd, accumTime / duration);

		//Update the font size
		int factor = (int)(accumTime / duration * (expectedFontSize - oriFontSize));
		myGUIText.fontSize = oriFontSize + factor;
		myGUIText.color = newColor;

		//making sure the font size won't exceed the expected one
		if (myGUIText.fontSize > expectedFontSize) 
		{
			myGUIText.fontSize = expectedFontSize;	
		}

		//when the font alpha becomes 0 (along with font size becomes the max size, destroy this game object)
		if (accumTime / duration >= 1.0f) 
		{
			Destroy (gameObject);	
		}
	}
}
