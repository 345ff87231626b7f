/*
 * Runs one hold-type note. It fades in and stretches into view, then slides a touch marker along
 * its length while the whole note turns around a pivot, and finally grades how long a finger held
 * that marker. Update and the CheckTouch coroutine share the state counter. Update sets
 * isReachedTheEnd; the coroutine reacts by computing result, which stays at -1 until then, and
 * Update reads result on a later frame to pick MISS, BAD, GREAT or PERFECT. Neither the animation
 * nor the touch check advances unless GameStateHandler.state is resume.
 */
using UnityEngine;
using System.Collections;

public class PopUpLongController : MonoBehaviour
{
    /// <summary>
    /// Width that the touch children should keep in world space, whatever the note's own x scale
    /// is.
    /// </summary>
    private const float oriScaleX = 2.0f;
    private const float oriDuration = 3.2f;
    public GameObject touch, touchPointEnd;
    public GameObject text;
    public GameObject popUpExplosion;
    public GameObject wave;
    public Transform pivot;
    public float augularSpeed;
    public float duration;
	public float expectedScaleX;
	/// <summary>
	/// Final z scale for the grow-in. At a growth rate of 0.75 per appearingTime, a note starting
	/// at z 0.25 reaches this value in exactly appearingTime seconds.
	/// </summary>
	private float expectedScaleZ = 1.0f;
	public float appearingTime;
    public float angle;
    public float expectedTextScale;

    /// <summary>
    /// 0 means growing in, 1 means sliding and holding, and 2 means fading out after MISS or BAD.
    /// 99 is set beside Destroy so that no case matches for the rest of that frame.
    /// </summary>
    private int state;
    private float accumTime;

    private float expectedChildScaleX;
    private Renderer[] rend;
    private Color colorStart1, colorEnd1; // outline
    private Color colorStart2, colorEnd2; // stroke
    /// <summary>
    /// Set by Update when the marker passes local x -1.6. The coroutine uses it as its signal to
    /// finish.
    /// </summary>
    private bool isReachedTheEnd;
    /// <summary>
    /// Hold time for the current grip. It is moved into finalAccumTime when the owning finger lifts
    /// or when the slide ends.
    /// </summary>
    private float currentAccumTime;
    private float finalAccumTime;
    private float totalAccumTime;
	private float speed = 1.0f;
	/// <summary>
	/// Id of the finger that owns the hold, or -1 when no finger does.
	/// </summary>
	private int _fingerId = -1;
	public int fingerId{get{return _fingerId;}}
    /// <summary>
    /// Hold ratio. The value -1 means the coroutine has not finished; Update grades only once the
    /// value is above -1.
    /// </summary>
    private float result = -1;
    public bool isTutorial;

    // Use this for initialization
    void Start()
    {

        // For example, expectedScaleX 4 gives 0.5, and 4 × 0.5 = 2 = oriScaleX, so the children
        // keep the same width however far the note stretches.
        expectedChildScaleX = oriScaleX / expectedScaleX;

        touch.transform.localScale = new Vector3(expectedChildScaleX, 0, touch.transform.localScale.z);
		touchPointEnd.transform.localScale = new Vector3(expectedChildScaleX, 0, touchPointEnd.transform.localScale.z);

		transform.localScale = new Vector3(expectedScaleX, 0, transform.localScale.z);
        transform.rotation = Quaternion.Euler(0.0f, angle, 0.0f);
        rend = GetComponentsInChildren<Renderer>();
        colorStart1 = rend[0].material.GetColor("_TintColor");
        colorStart2 = rend[1].material.GetColor("_TintColor");
        // Only RGB changes during the grow-in; the end colours reuse the start alpha.
        colorEnd1 = new Color(0.478f, 0.478f, 0.478f, colorStart1.a);
        colorEnd2 = new Color(0.537f, 1f, 0.576f, colorStart2.a);
        StartCoroutine(CheckTouch());
    }

    void Update()
    {
        if (GameStateHandler.state == GameStateHandler.State.resume)
        {
            switch (state)
            {
                case 0:
                    {
                        accumTime += Time.deltaTime;
                        // Lerp clamps t to 0..1, so once accumTime passes appearingTime the
                        // colours stay at their end values.
                        Color a = Color.Lerp(colorStart1, colorEnd1, accumTime / appearingTime);
                        Color b = Color.Lerp(colorStart2, colorEnd2, accumTime / appearingTime);
                        rend[0].material.SetColor("_TintColor", a);
                        rend[1].material.SetColor("_TintColor", b);

                        float dtScale = Time.deltaTime / appearingTime;
                        float scaleZ = transform.localScale.z + dtScale * (expectedScaleZ - 0.25f);
                        // The clamp lands z exactly on expectedScaleZ, which is what makes the
                        // exact equality test below able to succeed.
                        if (scaleZ > expectedScaleZ)
                        {
                            scaleZ = expectedScaleZ;
                        }
                        transform.localScale = new Vector3(transform.localScale.x, 0.0f, scaleZ);
                        if (scaleZ == expectedScaleZ)
                        {
                            // Reset here because state 1 never touches accumTime, so the fade in
                            // state 2 starts counting from zero.
                            accumTime = 0.0f;
                            state = state + 1;
                            Debug.Log("START " + Time.time);
                            // For example, expectedScaleX 2 and duration 3.2 give 3.2 × 2 / 6.4 =
                            // 1.
                            speed = oriDuration * expectedScaleX / (duration * 2f);
                        }
                        break;
                    }

                case 1:
                    {
                        if (!isReachedTheEnd)
                        {
                            transform.RotateAround(pivot.position, Vector3.up, augularSpeed * Time.deltaTime);
                            // The velocity is set again every frame because the rotation keeps
                            // changing the marker's right axis.
                            touch.GetComponent<Rigidbody>().velocity = touch.transform.right * -speed;

                            // Local x is measured in the note's own space, so rotating and
                            // stretching the note do not move this end point.
                            if (touch.transform.localPosition.x <= -1.6)
                            {
                                isReachedTheEnd = true;
                                Debug.Log("END " + Time.time);
                                // The velocity is zeroed so the marker does not keep drifting
                                // while Update waits for result.
                                touch.GetComponent<Rigidbody>().velocity = Vector3.zero;
                            }
                        }

                        else if (result > -1f)
                        {
                            // By this point the coroutine has produced result. For example, 1.2 s
                            // held out of 2.0 s counted gives 0.6, which falls in the GREAT band.
                            Destroy(wave.gameObject);
                            if (result < 0.1f)
                            {
                                state++;

                                text.transform.position = new Vector3(touch.transform.position.x, touch.transform.position.y, touch.transform.position.z);
                                text.GetComponent<TextMesh>().text = "MISS";
                                text.GetComponent<TextMesh>().color = new Color(0.99f, 0.04f, 0.04f);
                                // For example, expectedTextScale 3.5 gives 3.5 / 3.5 × 0.4 = 0.4.
                                text.GetComponent<TextMesh>().characterSize = expectedTextScale / 3.5f * (2f / 5f);
                                // The text object is a template: it is repositioned and restyled,
                                // then cloned, and the clone is what shows.
                                GameObject clone = Instantiate(text, text.transform.position, text.transform.rotation);
                                clone.GetComponent<TextHandler>().setDuration(appearingTime);

                                // Clearing the start colours and halving the end colours makes
                                // state 2 fade from a dimmed tint to fully transparent.
                                colorStart1 = Color.clear;
                                colorStart2 = Color.clear;
                                colorEnd1 = new Color(colorEnd1.r / 2.0f, colorEnd1.g / 2.0f, colorEnd1.b / 2.0f, colorEnd1.a / 2.0f);
                                colorEnd2 = new Color(colorEnd2.r / 2.0f, colorEnd2.g / 2.0f, colorEnd2.b / 2.0f, colorEnd2.a / 2.0f);

                                GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
                            }
                            else if (result < 0.55f)
                            {
                                state++;

                                text.transform.position = new Vector3(touch.transform.position.x, touch.transform.position.y, touch.transform.position.z);
                                text.GetComponent<TextMesh>().text = "BAD";
                                text.GetComponent<TextMesh>().color = new Color(0.64f, 0.07f, 0.90f);
								text.GetComponent<TextMesh>().characterSize = expectedTextScale / 3.5f * (2f / 5f);
                                GameObject clone = Instantiate(text, text.transform.position, text.transform.rotation);
                                clone.GetComponent<TextHandler>().setDuration(appearingTime);

                                colorStart1 = Color.clear;
                                colorStart2 = Color.clear;
                                colorEnd1 = new Color(colorEnd1.r / 2.0f, colorEnd1.g / 2.0f, colorEnd1.b / 2.0f, colorEnd1.a / 2.0f);
                                colorEnd2 = new Color(colorEnd2.r / 2.0f, colorEnd2.g / 2.0f, colorEnd2.b / 2.0f, colorEnd2.a / 2.0f);

                                GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
                            }
                            else
                            {
                                // The bands are below 0.1 MISS, below 0.55 BAD, below 0.85 GREAT,
                                // and PERFECT otherwise. A ratio of exactly 0.85 is therefore
                                // PERFECT.
                                if (result < 0.85f)
                                {
                                    text.GetComponent<TextMesh>().text = "GREAT";
                                    text.GetComponent<TextMesh>().color = new Color(0.60f, 0.97f, 0.1f);
                                    text.GetComponent<TextMesh>().characterSize = expectedTextScale / 3.5f * (2f / 5f);
                                    GameObject clone = Instantiate(text, touch.transform.position, text.transform.rotation);
                                    clone.GetComponent<TextHandler>().setDuration(appearingTime);
                                    GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 100;
                                    GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo += 1;
                                } else
                                {
                                    text.GetComponent<TextMesh>().text = "PERFECT!";
                                    text.GetComponent<TextMesh>().color = new Color(0.97f, 0.97f, 0.44f);
                                    text.GetComponent<TextMesh>().characterSize = expectedTextScale / 3.5f * (2f / 5f);
                                    GameObject clone = Instantiate(text, touch.transform.position, text.transform.rotation);
                                    clone.GetComponent<TextHandler>().setDuration(appearingTime);
                                    GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 200;
                                    GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo += 1;
                                }

                                // The explosion is spawned 0.15 units toward negative z from the
                                // marker.
                                Vector3 aux = new Vector3(touch.transform.position.x, touch.transform.position.y, touch.transform.position.z - 0.15f);
                                Instantiate(popUpExplosion, aux, Quaternion.identity);
                                Destroy(gameObject);
                                state = 99;
                            }
                        }

                        break;
                    }
                case 2:
                    {
                        accumTime += Time.deltaTime;
                        // This is the reverse of the grow-in: it runs from the halved end colours
                        // back to the cleared start colours over appearingTime.
                        Color a = Color.Lerp(colorEnd1, colorStart1, accumTime / appearingTime);
                        Color b = Color.Lerp(colorEnd2, colorStart2, accumTime / appearingTime);
                        rend[0].material.SetColor("_TintColor", a);
                        rend[1].material.SetColor("_TintColor", b);
                        // The check uses strict greater-than, so Destroy comes on the first frame
                        // after the fade is complete.
                        if (accumTime / appearingTime > 1)
                        {
                            Destroy(gameObject);
                            state = 99;
                        }
                        break;
                    }
            }
        }


    }


	private IEnumerator CheckTouch(){
		result = -1;
		currentAccumTime = 0f;
		finalAccumTime = 0f;
		// Starts at minus one frame's delta, so the first counted slide frame adds roughly nothing
		// to the total.
		totalAccumTime = - Time.deltaTime;
		bool isActivated = false;

		while (true){
			if (GameStateHandler.state == GameStateHandler.State.resume){
				// During the grow-in no hold is tracked. Every finger that is inside the note is
				// still reported through AddInvalidFingerId, to the tutorial controller when
				// isTutorial is set and to the game controller otherwise.
				if (state == 0){
					// before appearing
					// check 'touch in beginning
					int count = Input.touchCount;

					for (int i = 0; i < count; i++){
						Vector2 touchPoint = Input.GetTouch (i).position;
						// Screen points are projected with z 0, then y is flattened so that the
						// test happens on the XZ plane the notes lie on.
						Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(touchPoint.x, touchPoint.y, 0f));
						p.y = 0f;

						if (GetComponent<Collider>().bounds.Contains(p)){
							if (!isTutorial) {
								GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
							} else {
								GameObject.FindGameObjectWithTag ("GameController").GetComponent<TutorialController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
							}
						}
					}
				} else {
					// Grows every resume frame of the slide, whether or not a finger is down, so
					// it is the denominator of the hold ratio.
					totalAccumTime += Time.deltaTime;

					int count = Input.touchCount;

					for (int i = 0; i < count; i++){
						Vector2 touchPoint = Input.GetTouch (i).position;
						Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(touchPoint.x, touchPoint.y, 0f));
						p.y = 0f;

						if (GetComponent<Collider>().bounds.Contains(p)){
							if (!isTutorial) {
								GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
							} else {
								GameObject.FindGameObjectWithTag ("GameController").GetComponent<TutorialController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
							}
						}

						if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {
							// When the owner lifts, its grip time is banked and ownership is
							// freed, so a new finger can take over on a later frame.
							if (_fingerId == Input.GetTouch (i).fingerId) {
								_fingerId = -1;

								finalAccumTime += currentAccumTime;
								currentAccumTime = 0;

								wave.gameObject.SetActive (false);
								isActivated = false;
								Debug.Log ("end touching!");
							}
							// Skips the rest for this touch so an ending finger, the owner or
							// another, cannot be taken as a new holder in the same frame.
							continue;
						}

						// A finger can become the owner only by landing on the touch marker
						// itself; touching elsewhere on the note does not count.
						if (_fingerId == -1) {
							if (touch.GetComponent<Collider> ().bounds.Contains (p)) {
								_fingerId = Input.GetTouch (i).fingerId;
								wave.gameObject.SetActive (true);
								isActivated = true;
								wave.transform.position = touch.transform.position;
								if (!isTutorial) {
									GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
								} else {
									GameObject.FindGameObjectWithTag ("GameController").GetComponent<TutorialController> ().AddInvalidFingerId (Input.GetTouch (i).fingerId);
								}
								Debug.Log ("new touch start!");
							}
						} else {
							if (_fingerId == Input.GetTouch (i).fingerId) {
								// juego ongoing
								if (isActivated) {
									// While the hold is active, time counts only while the finger
									// stays inside the wave's sphere bounds. Leaving deactivates
									// the hold but keeps ownership.
									if (wave.GetComponent<SphereCollider> ().bounds.Contains (p)) {
										currentAccumTime += Time.deltaTime;
										Debug.Log ("keep touching!");
									} else {
										Debug.Log ("leave touching!");
										wave.gameObject.SetActive (false);
										isActivated = false;
									}

								} else {
									// An owner that wandered off regains the active state, and
									// resumes counting, only by coming back onto the marker.
									if (touch.GetComponent<Collider> ().bounds.Contains (p)) {
										currentAccumTime += Time.deltaTime;
										wave.gameObject.SetActive (true);
										isActivated = true;
										wave.transform.position = touch.transform.position;
										Debug.Log ("keep touching!");
									}
								}
							}
						}
					}
				}

				if (isReachedTheEnd) {
					// A finger still held at the end has its pending grip time added, because no
					// Ended event will come to bank it.
					if (_fingerId != -1) {
						finalAccumTime += currentAccumTime;
					}
					result = finalAccumTime / totalAccumTime;
					Debug.Log ("result: " + result);
					yield break;
				}
			}
			// Yields so that each pass of the loop covers one frame.
			yield return null;

		}
	}
}
