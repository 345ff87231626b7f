/*
 * Drives one tappable pop-up that grows from scale 1 to expectedScale, grades a tap by how far it
 * had grown, and then either vanishes at once or fades out. Start spawns a guide arrow and
 * launches two coroutines: Flickering pulses the tint, and check polls touches and calls
 * CheckOnTouch. Update moves state from 0 (growing) to 1 (held at full size), 2 (fading after BAD
 * or MISS) and 3 (destroy requested), and both coroutines stop acting once state reaches 2.
 * setDuration needs to run before Start, because Start passes durationTime to the arrow and the
 * growth, hold, flicker and fade timings all scale with it.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopUpBlueContrllerTwo : MonoBehaviour
{
	int state =0;
	/// <summary>
	/// Seconds spent in the current phase, reset on each transition; in phase 1 it also decides the
	/// late-GREAT case in CheckOnTouch.
	/// </summary>
	float accumTime = 0;
	Color colorStart, colorEnd, colorEndTwo;
	Renderer [] rend;
	public float expectedScale;
	float durationTime, previousTime;
	public GameObject popUpExplosion,arrow,text;
	Camera cam;
	float initialGamma;
	GameObject arrowClone;
	public bool isTutorial = false;

	// Use this for initialization
	void Start ()
	{
		cam = Camera.main;

		rend = GetComponentsInChildren<Renderer>();
		initialGamma = rend [0].material.GetColor ("_TintColor").a; 

		// Fixed tint that the flicker pulses from; its alpha is overwritten on a BAD tap so the
		// state 2 fade starts from the alpha on screen.
		colorStart = new Color (0.514f, 0.514f, 0.514f, 0.490f);
		colorEnd = new Color (colorStart.r, colorStart.g, colorStart.b, 0f);

		Vector3 vectorToInstantiate = new Vector3 (transform.position.x+0.2f, 1, transform.position.z);
		arrowClone = Instantiate (arrow, vectorToInstantiate, Quaternion.identity);
		arrowClone.GetComponent<ArrowController> ().duration = durationTime;
		arrowClone.GetComponent<ArrowController> ().targetedScale = expectedScale*0.05f;
		arrowClone.GetComponent<ArrowController> ().targetedDisplacement = 0.3f;

		StartCoroutine (Flickering ());

		StartCoroutine (check ());
	}

	public void setDuration (float time)
	{
		durationTime = time;
	}

	IEnumerator check ()
	{
		while (true) {
			// A paused game or a pop-up already at state 2 ignores taps.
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
				Vector3 wp = cam.ScreenToWorldPoint (new Vector3 (Input.GetTouch (k).position.x, Input.GetTouch (k).position.y, 0));
				wp.y = 0;

				if (this.GetComponent<Collider> ().bounds.Contains (wp)) {

					// A tap while isBlue is false is BAD at any size. Otherwise size decides: with
					// expectedScale 3, below 2.2 (60% of the growth from 1) is BAD, 2.2 to under
					// 2.7 (85%) is GREAT, and 2.7 or more is PERFECT.
					bool isBlue = isTutorial ? GameObject.FindGameObjectWithTag ("GameController").GetComponent<TutorialController> ().isBlue :
						GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().isBlue;
							
					//too early, or not in blue mode
					if (transform.localScale.z < 1 + 0.6f*(expectedScale - 1) || !isBlue) {

						// characterSize is expectedScale / 3.5 * 0.4, so expectedScale 3.5 gives
						// 0.4; the text object is restyled in place and then cloned.
						text.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z-transform.localScale.z/2);
						text.GetComponent<TextMesh> ().text = "BAD";
						text.GetComponent<TextMesh> ().color = new Color (0.64f, 0.07f, 0.90f);
						text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
						GameObject newText = Instantiate (text, text.transform.position, text.transform.rotation);
						newText.GetComponent<TextHandler> ().setDuration (durationTime);
							
						colorStart.a = rend [0].material.GetColor ("_TintColor").a;
						GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
						accumTime = 0;
						state = 2;
						Destroy (arrowClone.gameObject);

						
					//not good enough
					} else if (state<2 ) {

						// && binds tighter than ||, so this reads: below 85% of the growth, or
						// fully grown and held longer than a third of durationTime; an early tap
						// during the hold still scores PERFECT.
						if (transform.localScale.z < 1 + 0.85f*(expectedScale - 1) || transform.localScale.z == expectedScale && accumTime > durationTime/3) {
							text.GetComponent<TextMesh> ().text = "GREAT";
							text.GetComponent<TextMesh> ().color = new Color (0.60f, 0.97f, 0.1f);
							text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
							GameObject newText = Instantiate (text, transform.position, text.transform.rotation);
							newText.GetComponent<TextHandler> ().setDuration (durationTime);
							GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 100;
							GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo ++;
							Destroy (arrowClone.gameObject);



							
						//perfect
						} else {
							text.GetComponent<TextMesh> ().text = "PERFECT!";
							text.GetComponent<TextMesh> ().color = new Color (0.97f, 0.97f, 0.44f);
							text.GetComponent<TextMesh> ().characterSize = expectedScale /3.5f*0.4f;
							GameObject newText = Instantiate (text, transform.position, text.transform.rotation);
							newText.GetComponent<TextHandler> ().setDuration (durationTime);
							GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 200;
							GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo++;
							Destroy (arrowClone.gameObject);

						}

						Vector3 t = new Vector3 (transform.position.x, transform.position.y, transform.position.z-0.15f);
						Instantiate (popUpExplosion, t, transform.rotation);
						// A scored pop-up is destroyed straight away and skips the state 2 fade.
						rend [0].material.color = Color.clear;

						Destroy (gameObject);

					}
					break;
				}
			}
		}

	}

	IEnumerator Flickering ()
	{
		float accumTimeF = 0;
		float minimumGama = initialGamma;
		float accumTotalTime = 0;
		Color start = colorStart;
		// The pulse swings between the full colorStart alpha and 40% of it, reversing every
		// durationTime / 4 seconds.
		Color end = new Color (colorStart.r, colorStart.g, colorStart.b, colorStart.a/2.5f);
		while (state < 2) {
			accumTimeF += Time.deltaTime;
			accumTotalTime += Time.deltaTime;
			Color col = Color.Lerp (start,  end, accumTimeF / (durationTime/4));
			// An extra alpha multiplier ramps from initialGamma / colorStart.a to 1 over
			// durationTime; with durationTime 2, initialGamma 0.245 and alpha 0.49 it is 0.5 at
			// first, 0.75 after 1 s, and 1 from 2 s on.
			float gamaFactor = Mathf.Clamp01 (accumTotalTime / (durationTime));
			gamaFactor = minimumGama + (colorStart.a - minimumGama)*gamaFactor;
			gamaFactor = gamaFactor / colorStart.a;
			col.a = col.a * gamaFactor; 
			rend [0].material.SetColor ("_TintColor", col);
			if (accumTimeF >= durationTime/4) {
				Color middle = end;
				end = start;
				start = middle;
				accumTimeF = 0;
			}
			yield return null;
		}
	}



	// Update is called once per frame
	void Update () {



		//state 0 -> component appears, scaling 
		if (state == 0) {

			// Each frame adds deltaTime / durationTime of the span expectedScale - 1, so from
			// scale 1 it reaches full size after durationTime; with expectedScale 3 and
			// durationTime 2 it grows 1 unit per second.
			float dtScale = Time.deltaTime / durationTime;
			float scale = transform.localScale.z + dtScale * (expectedScale - 1);
			// The clamp makes the equality test below exact, and that test is what moves the
			// pop-up into state 1.
			if (scale > expectedScale) {
				scale = expectedScale;
			}
			transform.localScale = new Vector3 (scale, 0, scale);
			//time out
			if (scale == expectedScale) {
				accumTime = 0;
				state++;
			}

		} 
		//state 1 -> bigger than max size
		else if (state == 1) {
			accumTime += Time.deltaTime;
			// Held at full size for more than half of durationTime without a graded tap counts as
			// MISS.
			if (accumTime > durationTime / 2) {
				accumTime = 0;
				Destroy (arrowClone);
				text.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z-transform.localScale.z/2);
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

			// Fades colorStart to zero alpha over durationTime; state 3 keeps this branch from
			// running again.
			Color col = Color.Lerp (colorStart, colorEnd, accumTime / durationTime);
			rend [0].material.SetColor ("_TintColor", col);

			if (accumTime / durationTime > 1.0f) {
				Destroy (this.gameObject);
				state++;
			}
		}
	}
}
