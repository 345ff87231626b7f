/*
 * Runs one tappable pop-up without an arrow or flicker: it grows from scale 1 to expectedScale, a
 * tap is graded by how far it had grown, and a GREAT or PERFECT tap destroys it at once while a
 * BAD tap or a MISS moves it to a fade. Update moves state from 0 (growing) to 1 (held at full
 * size), 2 (fading) and 3 (destroy requested), and the check coroutine grades touches only while
 * state is below 2 and the game is resumed. setDuration needs to run before the first Update,
 * since growth, hold and fade times all divide by durationTime.
 */
using UnityEngine;
using System.Collections;

public class PopUpBlueController : MonoBehaviour
{
	int state = 0;
	float accumTime = 0;
	Color colorStart, colorEnd, colorEndTwo;
	Renderer[] rend;
	public float expectedScale;
	float durationTime, previousTime;
	public GameObject popUpExplosion, text;
	public bool isTutorial = false;
	Camera cam;



	// Use this for initialization
	void Start ()
	{
		cam = Camera.main;
		rend = GetComponentsInChildren<Renderer> ();

		// The starting tint moves toward the fixed gray colorEndTwo while the pop-up grows;
		// colorEnd is the same colour with alpha 0, used for the final fade.
		colorStart = rend [0].material.GetColor ("_TintColor");
		colorEnd = new Color (colorStart.r, colorStart.g, colorStart.b, 0f);
		colorEndTwo = new Color (0.514f, 0.514f, 0.514f, 0.490f);

		StartCoroutine (check ());
	}

	public void setDuration (float time)
	{
		durationTime = time;
	}

	IEnumerator check ()
	{
		while (true) {
			if (state < 2 && GameStateHandler.state == GameStateHandler.State.resume) {
				CheckOnTouch ();
			}
			yield return new WaitForSeconds (0.01f);
		}
	}

	void CheckOnTouch ()
	{
		for (int k = 0; k < Input.touchCount; k++) {
			if (Input.GetTouch (k).phase == TouchPhase.Began) {
				// The screen position is projected into world space and flattened to y = 0 before
				// it is tested against the collider's bounds.
				Vector3 wp = cam.ScreenToWorldPoint (new Vector3(Input.GetTouch(k).position.x, Input.GetTouch(k).position.y,0));
				wp.y = 0;

				if (this.GetComponent<Collider>().bounds.Contains(wp))
				{

					// A tap while isBlue is false is BAD at any size. Otherwise, with
					// expectedScale 3, below 2.2 (60% of the growth from 1) is BAD, 2.2 to under
					// 2.7 (85%) is GREAT, and 2.7 or more is PERFECT.
					bool isBlue = isTutorial ? GameObject.FindGameObjectWithTag ("GameController").GetComponent<TutorialController> ().isBlue :
						GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().isBlue;

					//too early
					if (transform.localScale.z < 1 + 0.6f*(expectedScale - 1) || !isBlue) {

						text.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z-transform
							.localScale.z/2);
						text.GetComponent<TextMesh> ().text = "BAD";
						text.GetComponent<TextMesh> ().color = new Color (0.64f, 0.07f, 0.90f);
						text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
						GameObject newText = Instantiate (text, text.transform.position, text.transform.rotation);
						newText.GetComponent<TextHandler> ().setDuration (durationTime);

						// Storing the current tint here makes the state 2 fade start from what is
						// on screen instead of jumping to the fixed gray.
						colorEndTwo = rend [0].material.GetColor ("_TintColor");
						GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
						accumTime = 0;
						state = 2;
						
					//not good enough
					} else if (state <2 ) {
						// && binds tighter than ||: below 85% of the growth, or fully grown and
						// held longer than a third of durationTime, is GREAT.
						if (transform.localScale.z < 1 + 0.85f*(expectedScale - 1) || transform.localScale.z == expectedScale && accumTime > durationTime/3) {
							text.GetComponent<TextMesh> ().text = "GREAT";
							text.GetComponent<TextMesh> ().color = new Color (0.6f, 0.97f, 0.1f);
							text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
							GameObject newText = Instantiate (text, transform.position, text.transform.rotation);
							newText.GetComponent<TextHandler> ().setDuration (durationTime);
							GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 100;
							GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo ++;


						//perfect
						} else {
							text.GetComponent<TextMesh> ().text = "PERFECT!";
							text.GetComponent<TextMesh> ().color = new Color (0.97f, 0.97f, 0.44f);
							text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
							GameObject newText = Instantiate (text, transform.position, text.transform.rotation);
							newText.GetComponent<TextHandler> ().setDuration (durationTime);
							GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 200;
							GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo++;
						}
						Vector3 t = new Vector3 (transform.position.x, transform.position.y, transform.position.z-0.15f);
						Instantiate (popUpExplosion, t, transform.rotation);
						// A scored pop-up is removed immediately, with no fade.
						rend [0].material.color = Color.clear;

						Destroy (gameObject);

					}
					// Only the first touch that lands on this pop-up is handled per poll.
					break;
				}
			}
		}

	}

	// Update is called once per frame
	void Update ()
	{

		// Growth also takes durationTime, so the tint reaches colorEndTwo as the pop-up reaches
		// full size; accumTime is then reset for the hold timer.
		if (state < 1) {
			accumTime += Time.deltaTime;

			Color col = Color.Lerp (colorStart, colorEndTwo, accumTime / durationTime);
			rend [0].material.SetColor ("_TintColor", col);
		}

		//state 0 -> component appears, scaling 
		if (state == 0) {

			// Each frame adds deltaTime / durationTime of the span expectedScale - 1; with
			// expectedScale 3 and durationTime 2, scale climbs 1 unit per second from 1 to 3.
			float dtScale = Time.deltaTime / durationTime;
			float scale = transform.localScale.z + dtScale * (expectedScale - 1);
			if (scale > expectedScale) {
				scale = expectedScale;
			}
			transform.localScale = new Vector3 (scale, 0, scale);
			if (scale == expectedScale) {
				accumTime = 0;
				state++;
			}

		} 
		//state 1 -> bigger than max size
		else if (state == 1) {
			accumTime += Time.deltaTime;
			// A hold longer than half of durationTime with no graded tap is a MISS; it resets the
			// combo and starts the fade.
			if (accumTime > durationTime / 2) {
				accumTime = 0;
				text.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z-transform
					.localScale.z/2);
				text.GetComponent<TextMesh> ().text = "MISS";
				text.GetComponent<TextMesh> ().color = new Color (0.99f, 0.04f, 0.04f);
				text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
				GameObject newText = Instantiate (text, text.transform.position, text.transform.rotation);
				newText.GetComponent<TextHandler> ().setDuration (durationTime);
				GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
				state++;
			}
		}


		//state 2 -> destroy
		else if (state == 2) {

			accumTime += Time.deltaTime;

			// Fades from colorEndTwo to zero alpha over durationTime, then requests destruction;
			// state 3 stops further branches.
			Color col = Color.Lerp (colorEndTwo, colorEnd, accumTime / durationTime);
			rend [0].material.SetColor ("_TintColor", col);

			if (accumTime / durationTime > 1.0f) {
				Destroy (this.gameObject);
				state++;

			}
		}
	}
}
