/*
 * Drives the results screen as a chain of coroutines. Start reads the performance record, computes
 * the rank and starts either a score roll or a score fade. Each step then starts the next, through
 * combo, rank and buttons, and the last step hides the cover. The shared colorStart and colorEnd
 * fields are overwritten by each step, which works because the steps run one after another. Start
 * also saves the result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainController : MonoBehaviour {
	public GameObject cover;
	public GameObject particleSystem;
	public Text Score;
	public Text Combo;
	public Text Rank;
	public Text RetryText;
	public Text QuitText;

	public Button Retry;
	public Button Quit;

	Color colorStart;
	Color colorEnd;
	Color colorStartChild;
	Color colorEndChild;

	public float delay;

	public float fadeDuration;
	public float rollDuration;
	public float rankDuration;

	public int expectedFontSize;
	int oriFontSize;

	private int score;
	private int combo;
	private int fullScore;
	private int fullCombo;
	private float rank;

	// initializing in the gameScene
	private PerformanceRecord pr; 

	// soundbank object
	public AudioSource bgm;
	public AudioSource rankAudio;

	// Algorithm Used
	/*
	 * To calculate the rank of gamer's performance
	 * used this formula
	 * 
	 * rank = score/fullScore*90% + combo/fullCombo*10%
	 * 
	 */
	void Start () {
		cover.gameObject.SetActive (true);
		pr = PerformanceRecord.pr;
		// When there is no PerformanceRecord instance, fixed numbers are used so the screen still
		// animates, and SaveData then stores nothing.
		if (pr != null) {
			score = pr.score;
			combo = pr.combo;
			fullScore = pr.fullScore;
			fullCombo = pr.fullCombo;
		} else {
			score = 50000;
			combo = 200;
			fullCombo = 286;
			fullScore = 57224;
		}//Else

		// Score weighs 90% and combo 10%: with a score of 50000 of 57224 and a combo of 200 of
		// 286, rank ≈ 0.786 + 0.070 = 0.856, which is above 0.85 and shows as A.
		rank = (float)score / (float)fullScore * 90.0f/100 + (float)combo / (float)fullCombo * 10.0f/100;


		// A zero score has nothing to roll, so the digits are set to zeros and faded in from
		// transparent instead.
		if (score == 0) {
			colorEnd = Score.color;
			colorStart = new Color (Score.color.r, Score.color.g, Score.color.b, 0f);
			Score.color = colorStart;
			Score.text = "000000";
			StartCoroutine (FadeInScore ());
		} else {
			StartCoroutine (RollingScore ());
		}

		SaveData ();

	}

	private void SaveData()
	{
		if (pr == null)
			return;

		// save data
		SaveDataModel model = null;
		// Only the two scene names below map to a save entry; for any other scene, model stays
		// null and nothing is written.
		if (pr.sceneName.Equals ("Glourious_morning_hard")) {
			model = new SaveDataModel("GlorMorn", "Hard", rank, score, combo);
		} else if (pr.sceneName.Equals ("Glourious_morning_normal")) {
			model = new SaveDataModel("GlorMorn", "Normal", rank, score, combo);
		}

		if (model != null)
			SaveDataController.instance.Save (model);
	}

	IEnumerator RollingScore()
	{
		// Counts the displayed score up from zero over rollDuration seconds; with a score of 50000
		// and rollDuration of 2, the display shows 12500 after half a second.
		yield return new WaitForSeconds (delay);
		bool exit = false;
		float accumTime = 0f;
		bgm.Play ();
		bgm.loop = true;
		while (!exit) {


			accumTime += Time.deltaTime;
			int tempScore = Mathf.RoundToInt (score * (accumTime / rollDuration));
			// Clamping lets the last frame land exactly on score, which the equality check below
			// needs to end the loop.
			if (tempScore > score)
				tempScore = score;
			Score.text = string.Format ("{0:D6}", tempScore);
			if (tempScore == score) {
				accumTime = 0f; //reset
				StartCoroutine(FadeInCombo());
				exit = true;
			}//if(accumTime>=duration)


			yield return null; // return the control
		}//while(!exit)

		yield break;
	}//IEnumeratior RollingScore()

	IEnumerator FadeInScore()
	{
		yield return new WaitForSeconds (delay);
		bool exit = false;
		float accumTime = 0f;
		bgm.Play ();
		bgm.loop = true;
		while (!exit) {


			accumTime += Time.deltaTime;
			// Color.Lerp clamps its factor to 1, so frames past fadeDuration keep the full color.
			Color color = Color.Lerp (colorStart, colorEnd, (accumTime / fadeDuration));
			Score.color = color;
			if (accumTime >= fadeDuration) {
				accumTime = 0f; //reset

				StartCoroutine (FadeInCombo ());

				exit = true;
			}//if(accumTime>=duration)

			yield return null; // return the control
		}//while(!exit)
		yield break;
	}//IEnumeratior FadeInScore()

	IEnumerator FadeInRank()
	{
		yield return new WaitForSeconds (0.25f);
		colorEnd = Rank.color;

		colorStart = new Color (Rank.color.r, Rank.color.g, Rank.color.b, 0f);
		Rank.color = colorStart;


		bool isNoRank = false;

		// Approximately picks out a rank of 1.0 for SS; the thresholds below are strict, so a rank
		// of exactly 0.95 shows A, not S.
		if (Mathf.Approximately (rank, 1.0f)) {
			colorEnd = new Color (0.96f, 0.94f, 0f, 1f);
			colorStart = new Color (0.96f, 0.94f, 0f, 0f);
			Rank.color = colorStart;
			Rank.text = "SS";
		} else if (rank > 0.95f) {
			colorEnd = new Color (1f, 0.76f, 0f, 1f);
			colorStart = new Color (1f, 0.76f, 0f, 0f);
			Rank.color = colorStart;
			Rank.text = "S";
		} else if (rank > 0.85f) {
			colorEnd = new Color (1f, 0f, 0f, 1f);
			colorStart = new Color (1f, 0f, 0f, 0f);
			Rank.color = colorStart;
			Rank.text = "A";
		} else if (rank > 0.70f) {
			colorEnd = new Color (0.2f, 0f, 1f, 1f);
			colorStart = new Color (0.2f, 0f, 1f, 0f);
			Rank.color = colorStart;
			Rank.text = "B";
		} else if (rank > 0.55f) {
			colorEnd = new Color (0.46f, 0.2f, 0.2f, 1f);
			colorStart = new Color (0.46f, 0.2f, 0.2f, 0f);
			Rank.color = colorStart;
			Rank.text = "C";
		} else {
			Rank.text = "No Rank";
			colorEnd = new Color (0.35f, 0.35f, 0.35f, 1f);
			colorStart = new Color (0.35f, 0.35f, 0.35f, 0f);
			Rank.color = colorStart;
			expectedFontSize /= 3; // only for no - rank. Since "No Rank" is too wide
			isNoRank = true;
		}

		// For No Rank, both this sound and the particles at the end of the coroutine are skipped.
		if (!isNoRank) {
			rankAudio.Play ();
		}
		Rank.gameObject.SetActive (true);
		// The size grows from the label's current font size to expectedFontSize over rankDuration,
		// with factor truncated toward zero; going from 40 to 100 over 1 second gives a factor of
		// 30 and a size of 70 at 0.5 seconds.
		oriFontSize = Rank.fontSize;
		bool exit = false;
		float accumTime = 0f;
		while (!exit) {


			accumTime += Time.deltaTime;
			// Get the color to make animation
			Color color = Color.Lerp (colorStart, colorEnd, (accumTime / rankDuration));

			// also, get the font size
			int factor = (int)((accumTime / rankDuration) * (expectedFontSize - oriFontSize));

			Rank.fontSize = oriFontSize + factor;

			// applying it 
			Rank.color = color;

			// prevent the font from passing its target, growing or (for No Rank) shrinking
			if (Mathf.Abs (factor) > Mathf.Abs (expectedFontSize - oriFontSize)) {
				// Clamping makes the size land exactly on expectedFontSize, which ends the loop.
				Rank.fontSize = expectedFontSize;
			}

			if (Rank.fontSize == expectedFontSize) {
				accumTime = 0f; //reset

				// add particle
				if(!isNoRank)
					particleSystem.gameObject.SetActive (true);
				StartCoroutine(FadeInBtn ());
				exit = true;
			}//if(accumTime>=duration)


			yield return null; // return the control
		}//while(!exit)

		yield break;
	}//IEnumeratior FadeInRank()

	IEnumerator FadeInBtn()
	{
		yield return new WaitForSeconds (0.25f);
		// The Retry button's normal color is the target for both buttons, so Quit ends up with
		// Retry's color block; RetryText's color likewise sets both labels.
		colorEnd = Retry.colors.normalColor;

		colorStart = new Color (colorEnd.r, colorEnd.g, colorEnd.b, 0.0f);

		ColorBlock cb = Retry.colors;
		cb.normalColor = colorStart;
		Retry.colors = cb;
		Quit.colors = cb;

		colorEndChild = RetryText.color;
		colorStartChild = new Color (colorEndChild.r, colorEndChild.g, colorEndChild.b, 0f);
		RetryText.color = colorStartChild;
		QuitText.color = colorStartChild;
		Retry.gameObject.SetActive (true);
		Quit.gameObject.SetActive (true);
		bool exit = false;
		float accumTime = 0f;
		while (!exit) {
			accumTime += Time.deltaTime;
			Color Normalcolor = Color.Lerp (colorStart, colorEnd, (accumTime / fadeDuration));
			Color Textcolor = Color.Lerp (colorStartChild, colorEndChild, (accumTime / fadeDuration));
			cb = Retry.colors;
			cb.normalColor = Normalcolor;
			Retry.colors = cb;
			Quit.colors = cb;
			RetryText.color = Textcolor;
			QuitText.color = Textcolor;
			if (accumTime >= fadeDuration) {
				accumTime = 0f; //reset
				// The cover, switched on in Start, is hidden only here, at the end of the whole
				// chain.
				cover.gameObject.SetActive (false);
				exit = true;
			}//if(accumTime>=duration)
			yield return null; // return the control
		}//while(!exit)

		yield break;
	}//IEnumeratior FadeInBtn()

	IEnumerator FadeInCombo()
	{
		yield return new WaitForSeconds (0.25f);
		colorEnd = Combo.color;

		colorStart = new Color (Combo.color.r, Combo.color.g, Combo.color.b, 0f);
		Combo.color = colorStart;

		// The combo text is set while still transparent, so it appears already filled in as it
		// fades.
		Combo.text = combo.ToString ();
		bool exit = false;
		float accumTime = 0f;
		while (!exit) {


			accumTime += Time.deltaTime;
			Color color = Color.Lerp (colorStart, colorEnd, (accumTime / fadeDuration));
			Combo.color = color;
			if (accumTime >= fadeDuration) {
				accumTime = 0f; //reset
				StartCoroutine (FadeInRank ());
				exit = true;
			}//if(accumTime>=duration)


			yield return null; // return the control
		}//while(!exit)

		yield break;
	}//IEnumeratior FadeInCombo()
}
