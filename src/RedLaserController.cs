using UnityEngine;
using System.Collections;

/// <summary>
/// Tints a particle laser by lerping "_TintColor" on the first child renderer only.
/// </summary>
public class RedLaserController : MonoBehaviour {

	private Renderer[] rend;
	private float duration;
	public bool isON;
	private bool changing;
	public GameObject gameController;

	// Use this for initialization
	void Start () {

		float oriX = transform.position.x;
		float scrAspect = (float)Screen.width / (float)Screen.height;
		float gameAspect = 16.0f / 9.0f; // Game's designed aspect
		// Keeps the x position proportional to screen width against a 16:9 design. For example, x
		// = 4 on a 4:3 screen gives 4*(1.333/1.778) = 3.
		float newX = oriX * (scrAspect / gameAspect);
		transform.position = new Vector3 (newX, transform.position.y, transform.position.z);

		// Particles render array (since it is a group of particles)
		rend = GetComponentsInChildren<Renderer> ();

		// The object must carry GameController when named "GameController", and TutorialController
		// otherwise. Its duration sets every fade length here.
		if (gameController.name.Equals("GameController")) {
			duration = (float)gameController.GetComponent<GameController> ().duration;
		} else {
			duration = (float)gameController.GetComponent<TutorialController> ().duration;
		}

	}


	// Update is called once per frame
	void Update () {

	}

	IEnumerator turningON()
	{
		bool exit = false;
		float accumTime = 0f;
		while (!exit) {
			
			accumTime += Time.deltaTime;


			// lerp it
			Color color = Color.Lerp (new Color (0.435f, 0f, 0f, 0.501f), new Color (1f, 0.419f, 0.419f, 0.501f), (accumTime / (duration/4f)));

			// applying it to particles
			rend [0].material.SetColor ("_TintColor", color);

			// Turning on without a delay takes duration/4. The delayed versions take duration/2
			// after the wait.
			if (accumTime >= (duration/4f)) {
				accumTime = 0f; //reset
				exit = true;
				changing = false;
			}
			yield return null; // return the control
		}//while(!exit)

	}//IEnumertator turing()

	IEnumerator turningON(float delay)
	{
		// Before the sequence of it, we must wait by 'delay' time
		yield return new WaitForSeconds(delay);

		bool exit = false;
		float accumTime = 0f;
		while (!exit) {

			accumTime += Time.deltaTime;


			// lerp it
			Color color = Color.Lerp (new Color (0.435f, 0f, 0f, 0.501f), new Color (1f, 0.419f, 0.419f, 0.501f), (accumTime / (duration/2f)));

			// applying it to particles
			rend [0].material.SetColor ("_TintColor", color);

			if (accumTime >= (duration/2f)) {
				accumTime = 0f; //reset
				exit = true;
				changing = false;
			}
			yield return null; // return the control
		}//while(!exit)

	}//IEnumertator turing()

	public void TurnONWithDelay(float delay)
	{
		// isON changes at once, before the fade finishes. changing stays true until the coroutine
		// ends.
		isON = true;
		changing = true;
		StartCoroutine (turningON (delay));
	}

	public void TurnON()
	{
		isON = true;
		changing = true;
		StartCoroutine (turningON ());
	}

	IEnumerator turningOFF()
	{
		Debug.Log ("turnOFF()is called");
		bool exit = false;
		float accumTime = 0f;
		while (!exit) {

			accumTime += Time.deltaTime;


			// lerp it
			Color color = Color.Lerp (new Color (1f, 0.419f, 0.419f, 0.501f), new Color (0.435f, 0f, 0f, 0.501f), (accumTime / (duration/4f)));

			// applying it to particles
			rend [0].material.SetColor ("_TintColor", color);

			if (accumTime >= (duration/4f)) {
				accumTime = 0f; //reset
				exit = true;
				changing = false;
			}
			yield return null; // return the control
		}//while(!exit)

	}//IEnumertator turing()

	IEnumerator turningOFF(float delay)
	{
		// Before the sequence of it, we must wait by 'delay' time
		yield return new WaitForSeconds(delay);

		bool exit = false;
		float accumTime = 0f;
		while (!exit) {

			accumTime += Time.deltaTime;


			// lerp it
			Color color = Color.Lerp (new Color (1f, 0.419f, 0.419f, 0.501f), new Color (0.435f, 0f, 0f, 0.501f), (accumTime / (duration/2f)));

			// applying it to particles
			rend [0].material.SetColor ("_TintColor", color);

			if (accumTime >= (duration/2f)) {
				accumTime = 0f; //reset
				exit = true;
				changing = false;
			}
			yield return null; // return the control
		}//while(!exit)

	}//IEnumertator turing()

	public void TurnOFF()
	{
		isON = false;
		changing = true;
		StartCoroutine (turningOFF ());
	}

	public void TurnOFFWithDelay(float delay)
	{
		isON = false;
		changing = true;
		StartCoroutine (turningOFF (delay));
	}

	public void StartAutoOnAndOff()
	{
		StartCoroutine (AutoOnAndOff());
	}


	IEnumerator AutoOnAndOff()
	{
		bool exit = false;
		float accumTime = 0f;
		while(!exit)
		{
			accumTime += Time.deltaTime;

			// Clamp01 makes lerp reach exactly 1 once a full duration has passed, so the block
			// below runs once.
			float lerp = Mathf.Clamp01(accumTime/ (duration));

			if (Mathf.Approximately(lerp, 1.0f)) {
				exit = true;
				accumTime = 0f;
				TurnON ();
				// Needs an object tagged "BlueLaser" with a BlueLaserController, or this throws.
				GameObject.FindGameObjectWithTag ("BlueLaser").GetComponent<BlueLaserController> ().TurnOFF ();
			}

			yield return null;
		}//while(!exit)
	}//IEnumerator
	public void StartFlickering()
	{
		StartCoroutine (Flickering ());
	}

	IEnumerator Flickering()
	{
		bool exit = false;
		float accumTime = 0f;
		int count = 0;

		Color colorEnd = new Color (1f, 0.419f, 0.419f, 0.501f);
		Color colorStart = new Color (0.435f, 0f, 0f, 0.501f);
		while (!exit) {
			
			// Four passes of duration/4 each, so one duration in all, then this laser turns on and
			// the blue one turns off.
			if (count == 4) {
				exit = true;
				accumTime = 0f; //reset
				TurnON ();
				GameObject.FindGameObjectWithTag ("BlueLaser").GetComponent<BlueLaserController> ().TurnOFF ();
			}

			accumTime += Time.deltaTime;
			Color color = Color.Lerp (colorStart, colorEnd, (accumTime / (duration / 4f)));
			rend [0].material.SetColor ("_TintColor", color);
			// Swapping the ends makes each pass flash back the other way.
			if (accumTime >= (duration / 4f)) {
				Color middle = colorEnd;
				colorEnd = colorStart;
				colorStart = middle;
				accumTime = 0f; //reset
				count++;
			}
			yield return null; // return the control
		}

	}
}
