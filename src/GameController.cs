/*
 * Runs one play of a song: it loads a chart of timed markers, schedules the song on the DSP clock
 * and, from a repeating MainLoop, spawns each marker a fixed lead time before its beat while
 * reading horizontal swipes that switch the background between blue and red. initTime, duration
 * and the chart's Duration values share one clock, so OnSongResume must run after a pause to keep
 * them aligned. MainLoop moves through states: 0 spawns markers until the chart's null end, and 1
 * waits for the song to stop, then stores the result in PerformanceRecord, clears the HUD and
 * fades to the rank scene before settling in 99.
 */
using UnityEngine;
using System.Collections;
using System;
using UI = UnityEngine.UI;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	public GameObject popUpBlue, popUpBlueChange, popUpRed, popUpRedChange, popUpLong, ReadyGo;
	public GameObject cover;
	private AudioSource audio;
	/// <summary>
	/// duration is the lead time in seconds a marker is shown before its beat, and also sets the
	/// length of background fades; delay is the wait before the song starts.
	/// </summary>
	public double duration, delay;
	/// <summary>
	/// Current background colour; a swipe only counts when it heads toward the other colour.
	/// </summary>
	public bool isBlue = true;
	/// <summary>
	/// Colour of the last spawned marker; when the chart ends it picks which laser to switch off.
	/// </summary>
	public bool isPopUpBlue = true;
	/// <summary>
	/// Set true duration seconds after the chart runs out of entries.
	/// </summary>
	public bool isNoPopUp = true;
	/// <summary>
	/// initTime is the DSP time, in seconds, that chart Duration values are measured from; it sits
	/// duration seconds before the song's startTime position.
	/// </summary>
	private double initTime, samplingFrequency, currentSample;
	/// <summary>
	/// state drives MainLoop, index is the next chart entry, and readLen is how many entries the
	/// current group spawns.
	/// </summary>
	private int state, index, readLen;
	/// <summary>
	/// Chart entries in time order; a null entry marks the end.
	/// </summary>
	private PopUpInstantiate[] p;
	private double readDuration, startTime;
	/// <summary>
	/// Maps each finger id to the swipe it has built up so far.
	/// </summary>
	private Hashtable touchTable;
	/// <summary>
	/// Fingers whose movement the slide check ignores until they lift or are cancelled.
	/// </summary>
	private List<int> invalidFingerIdList = new List<int>();
	public bool isBGChanging, isHard;
	public float laserFadeoutSpeed, ableToTouchDelay;
	public float expectedPopUpScale = 0.3f;
	/// <summary>
	/// Totals for the loaded chart, copied from PopUpInstantiate and written to PerformanceRecord
	/// at the end.
	/// </summary>
	private static int fullScore, fullCombo;
	public int songId;
	private enum BGColor {    
		Blue, Red
	}
	
	/// <summary>
	/// Adds each id at most once, so a single RemoveInvalidFingerId call clears it.
	/// </summary>
	public void AddInvalidFingerId (int id) {
		Debug.Log ("addinvalidfingerid is called");
		if (!invalidFingerIdList.Contains (id)) {
			invalidFingerIdList.Add (id);
		}
	}
	
	/// <summary>
	/// Returns false when the id was not in the list.
	/// </summary>
	public bool RemoveInvalidFingerId (int id) {
		return invalidFingerIdList.Remove (id);
	}
	
	/// <summary>
	/// Swipe built up for one finger: summed movement and time since the last reset, and whether it
	/// has already switched the colour.
	/// </summary>
	private class TouchProperties {
		float dtime;
		public Vector2 dpos;
		bool tri;
		// The frame whose movement was last added: MainLoop runs several times a frame.
		public int frame = Time.frameCount;
		
		public TouchProperties (float time, Vector2 pos) {
			dtime = time;
			dpos = pos;
		}
		
		public bool isTriggered {
			get { return tri; }
			set { tri = value; }
		}
		public float deltaTime {
			get { return dtime; }
			set { dtime = value; }
		}
		public Vector2 deltaPosition {
			get { return dpos; }
			set { dpos = value; }
		}
	}

	/// <summary>
	/// Copies the chart from the component that matches songId 0 or 1, starting at chart time 0,
	/// and takes the totals PopUpInstantiate holds afterwards.
	/// </summary>
	private void PopUpInit () {
		startTime = 0;
		if (songId == 0){
			GlorMornNormal gmn = GetComponent<GlorMornNormal>();
			p = gmn.init(startTime).Clone() as PopUpInstantiate[];
		}
		 else if (songId == 1){
			GlorMornHard gmh = GetComponent<GlorMornHard>();
			p = gmh.init(startTime).Clone() as PopUpInstantiate[];
		}

		fullScore = PopUpInstantiate.fullScore;
		fullCombo = PopUpInstantiate.fullCombo;

		// Logs entries up to the first null, which ends the chart.
		for (int i = 0; i < p.Length; i++) {
			if (p[i] != null) {
				Debug.Log ("GameController:p[" + i + "]:" + p[i].PopUp);
			} else {
				break;
			}
		}

	}

	void Start () {
		// A retry reloads the scene from the pause menu, where timeScale is 0 and the listener is
		// paused, so both are restored here.
		Time.timeScale = 1f;
		AudioListener.pause = false;

		PopUpInit ();

		touchTable = new Hashtable ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		QualitySettings.antiAliasing = 0;

		initTime = AudioSettings.dspTime;
		audio = GetComponent<AudioSource> ();
		// Sample rate of the clip; MainLoop multiplies both sides of its due-time test by it, so
		// the test works out in seconds.
		samplingFrequency = audio.clip.frequency;

		// The song starts delay seconds from now; initTime then moves back by duration, so a
		// marker at chart time d appears duration seconds before the song reaches d. E.g. delay 3,
		// duration 1, d 10: the marker spawns 12 s from now, with the song at 9 s, and meets its
		// beat one second later.
		audio.PlayScheduled(initTime + delay);
		initTime = initTime + delay -  duration;
		audio.time = (float)startTime;

		// Scales chart x positions by the screen's aspect against 16:9: a 4:3 screen gives 1.333 /
		// 1.778 = 0.75, pulling markers toward the controller's x.
		float screenRatio = (float)Screen.width / (float)Screen.height;
		float referenceRatio = 16f / 9f;
		displacementFactor = screenRatio / referenceRatio;

		Instantiate(ReadyGo, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
		GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().TurnONWithDelay(3f);
		StartCoroutine (TouchEnable());

		InvokeRepeating ("MainLoop", 0.2f, 0.005f);
	}
	public UI.Button pauseBtn;
	float displacementFactor;

	/// <summary>
	/// Reads every touch: a moving finger adds its movement to its entry once per frame, and when
	/// the sum passes 1/12 of the screen width within 0.5 s the background switches, right to red
	/// and left to blue. On a 1920-pixel-wide screen the threshold is 160 pixels. A finger triggers
	/// at most once per touch, and lifting or cancelling it drops both its entry and its invalid
	/// mark.
	/// </summary>
	void checkSlide () {
		int count = Input.touchCount;
		for (int i = 0; i < count; i++) {
			if (Input.GetTouch (i).phase == TouchPhase.Moved) {
				Touch t = Input.GetTouch (i);
				if (invalidFingerIdList.Contains (t.fingerId)){
					continue;
				}
				if (!touchTable.Contains (t.fingerId)) {
					// The first Moved event only opens the entry with that event's movement;
					// thresholds are checked from the next event on.
					TouchProperties tp = new TouchProperties (t.deltaTime, t.deltaPosition);
					
					touchTable.Add (t.fingerId, tp);
				} else {
					TouchProperties tp = (TouchProperties)touchTable [t.fingerId];
					// Once 0.5 s has been summed without a trigger, the entry neither triggers nor
					// grows until the finger lifts.
					if (tp.deltaTime < 0.5 && !tp.isTriggered) {
						if (tp.deltaPosition.x > UnityEngine.Screen.width*1/12){
							tp.isTriggered = true;
							attemptColorChange (BGColor.Red);
							Debug.Log ("right triggered! " + tp.deltaPosition.x + " " + tp.deltaTime );

						} else if (tp.deltaPosition.x < -UnityEngine.Screen.width*1/12){
							tp.isTriggered = true;
							attemptColorChange (BGColor.Blue);
							
							Debug.Log ("left triggered! " + tp.deltaPosition.x + " " + tp.deltaTime );
						} else if (tp.frame != Time.frameCount) {
							tp.frame = Time.frameCount;
							tp.deltaPosition += t.deltaPosition;
							tp.deltaTime += t.deltaTime;
							// Movement toward the current colour's side (left while blue, right
							// while red) restarts the x sum and the time, so only a run of strokes
							// toward the other colour can trigger.
							if ((isBlue && t.deltaPosition.x < 0) || (!isBlue && t.deltaPosition.x > 0)) {
								tp.dpos.x = 0;
								tp.deltaTime = 0;
							}
						}
						
					}
				}
			} else if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled){
				Touch t = Input.GetTouch (i);
				if (touchTable.Contains (t.fingerId)) {
					touchTable.Remove (t.fingerId);
					Debug.Log (t.fingerId + " is removed");
				}
				if (invalidFingerIdList.Contains (t.fingerId)) {
					invalidFingerIdList.Remove (t.fingerId);
				}
			}
		}
	}

	/// <summary>
	/// Unity calls this both when the app is paused and when it returns; OnPause only acts in the
	/// resume state, so the return call does nothing while the menu is up. No menu opens while the
	/// start cover still shows.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(!cover.activeSelf){
			gameObject.GetComponent<GameStateHandler>().OnPause();
		}

	}

	/// <summary>
	/// Keeps the cover up for ableToTouchDelay scaled seconds, then checks each frame for Escape to
	/// open the pause menu.
	/// </summary>
	IEnumerator TouchEnable () {
		yield return new WaitForSeconds (ableToTouchDelay);
		cover.SetActive(false);
		while (true) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				gameObject.GetComponent<GameStateHandler>().OnPause();
			}

			yield return null;
		}
	}

	/// <summary>
	/// Called as a pause ends. The song stood still while dspTime went on, so the chart's origin
	/// moves to where the song stands and the markers after the pause stay on the beat.
	/// </summary>
	public void OnSongResume () {
		// E.g. paused with the song at 20 s and resumed 5 s of DSP time later: the result is 5 s
		// later than before, so a marker at chart time 22 still spawns with the song at 22 -
		// duration s. Max never moves the origin back.
		initTime = Math.Max (initTime, AudioSettings.dspTime - (audio.time - startTime) - duration);
	}

	/// <summary>
	/// Does nothing unless GameStateHandler's state is resume.
	/// </summary>
	void MainLoop () {
		if (GameStateHandler.state == GameStateHandler.State.resume) {
			checkSlide ();
			currentSample = AudioSettings.dspTime * samplingFrequency;
	
			// Nothing here runs while paused, and OnSongResume moves the chart on with the song,
			// so no marker comes due during a pause.
			switch (state) {
			case 0 :
				if (p[index] != null) {
					readDuration = p[index].Duration;
					readLen = p[index].Len;
					// An entry is due once the DSP time passes initTime plus its chart time; the
					// whole group then spawns in this call.
					if (currentSample > (initTime + readDuration) * samplingFrequency) {
						// readLen comes from the group's first entry, and index advances once per
						// spawned entry, so each entry's X is scaled by displacementFactor exactly
						// once.
						for (int i = 0; i < readLen; i++) {
							p[index].X *= displacementFactor;
							if (p[index].PopUp.Equals ("popUpBlue")){ //blue
								PopUpBlueInstan (p[index].X, p[index].Z);
								isPopUpBlue = true;
								
							} else if (p[index].PopUp.Equals ("popUpRed")) { // red
								PopUpRedInstan (p[index].X, p[index].Z);
								isPopUpBlue= false;
							} else if (p[index].PopUp.Equals ("popUpRedChange")) { // red change
								PopUpRedChangeInstan (p[index].X, p[index].Z);
								if (!isHard){
									GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().StartFlickering();
								} else {
									GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().StartAutoOnAndOff();
								}
								isPopUpBlue = false;
							} else if (p[index].PopUp.Equals ("popUpBlueChange")) { // blue change
								PopUpBlueChangeInstan (p[index].X, p[index].Z);
								if (!isHard){
									GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().StartFlickering();
								} else {
									GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().StartAutoOnAndOff();
								}
								isPopUpBlue = true;
							} else if (p[index].PopUp.Equals ("popUpLong")) {
								PopUpLongInstan (p[index].X, p[index].Z, p[index].durationForPopUpLong, p[index].angle, p[index].angularSpeed, p[index].lengthForLong);
							}
							index += 1;
						}
					}
					
				} else {
					// The null entry ends the chart: isNoPopUp is set duration seconds later, the
					// laser matching the last marker's colour switches off after 1.5 × duration,
					// and the loop moves to state 1.
					StartCoroutine (attemptNoPopUpchange());
					if (isPopUpBlue){
						GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().TurnOFFWithDelay((float)(duration*1.5));
					} else {
						GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().TurnOFFWithDelay((float)(duration*1.5));
					}
					state = state + 1;
				}
				
				break;	
				
			case 1 :
				// Waits for the song to stop, then runs the ending once and moves to 99, which the
				// default case ignores.
				if (!audio.isPlaying){
					GameObject redLaser = GameObject.FindGameObjectWithTag("RedLaser");
					GameObject blueLaser = GameObject.FindGameObjectWithTag ("BlueLaser");
					GameObject score = GameObject.FindGameObjectWithTag ("Score");
					GameObject comboMaster = GameObject.FindGameObjectWithTag ("ComboMaster");
					// This object survives scene loads, so the result is still there once the rank
					// scene loads.
					PerformanceRecord pr = PerformanceRecord.pr;
					
					// The lasers slide off to opposite sides and are destroyed two seconds later.
					blueLaser.GetComponent<Rigidbody>().velocity = laserFadeoutSpeed*Vector3.left;
					redLaser.GetComponent<Rigidbody>().velocity = laserFadeoutSpeed*Vector3.right;

					pr.score = score.GetComponent<ScoreHandler>().score;
					pr.combo = comboMaster.GetComponentInChildren<ComboHandler>().maxCombo;
					pr.fullScore = fullScore;
					pr.fullCombo = fullCombo;
					pr.sceneName = Application.loadedLevelName;
					
					Destroy (score.gameObject);
					if (comboMaster != null) {
						Destroy (comboMaster.gameObject);
					}
					
					Destroy (pauseBtn.gameObject);
					
					Destroy (redLaser.gameObject, 2f);
					Destroy (blueLaser.gameObject, 2f);
					
					
					StartCoroutine (BGColorFadeOut());
					
					state = 99;
				}
				break;
			default :
				break;	
			}
		}
	}

	/// <summary>
	/// Switches only when no fade is running, the song is playing and the requested colour differs
	/// from the current one; isBlue flips at once, so later swipes are judged against the new side.
	/// </summary>
	void attemptColorChange (BGColor col) {
		if (!isBGChanging && audio.isPlaying) {
			if (col == BGColor.Blue && !isBlue) {
				isBGChanging = true;
				isBlue = true;
				StartCoroutine (changeBGColor (new Color(0f, 0.753f, 1f, 1f)));
			} else if (col == BGColor.Red && isBlue) {
				isBGChanging = true;
				isBlue = false;
				StartCoroutine (changeBGColor (new Color(1, 0, 0, 1f)));
			}
		}
	}
	
	IEnumerator attemptNoPopUpchange () {
		yield return new WaitForSeconds ((float)duration);
		isNoPopUp = true;
	}
	

	/// <summary>
	/// Fades the BG object's material to col over duration/2 seconds of scaled time (0.5 s when
	/// duration is 1), then clears isBGChanging. If the song is not playing it returns without
	/// fading.
	/// </summary>
	IEnumerator changeBGColor(Color col){
		GameObject bg = GameObject.FindGameObjectWithTag ("BG");
		Color col_start = bg.GetComponent<Renderer>().material.color;

		float accumTime = 0;
		bool exit = false;
		if( ! audio.isPlaying ) exit = true;
		while (!exit) {
			accumTime += Time.deltaTime;
			bg.GetComponent<Renderer>().material.color = Color.Lerp (col_start, col, accumTime / ((float)duration/2f));
			if (accumTime >= (float)duration/2f) {
				isBGChanging = false; 
				exit = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Fades the background to black over twice duration, then loads the rank scene.
	/// </summary>
	IEnumerator BGColorFadeOut(){
		GameObject bg = GameObject.FindGameObjectWithTag ("BG");
		Color col_start = bg.GetComponent<Renderer>().material.color;
		Color col = Color.black;

		float accumTime = 0;
		bool exit = false;
		while (!exit) {
			accumTime += Time.deltaTime;
			bg.GetComponent<Renderer>().material.color = Color.Lerp (col_start, col, accumTime / ((float)duration*2f));
			if (accumTime >= (float)duration*2f) {
				isBGChanging = false; 
				exit = true;
				Application.LoadLevel("rank");
			}
			yield return null;
		}
	}

	/// <summary>
	/// Each spawn method places its marker at the controller's position plus (x, z) on the y = 0
	/// plane and gives it duration as its time to appear; the long marker is also turned by angle
	/// about the y axis and given durForLong, angularSpeed and lenForLong.
	/// </summary>
	void PopUpLongInstan(double x, double z, float durForLong, float angle, float angularSpeed, float lenForLong) {
		Vector3 placePos = new Vector3 (transform.position.x + (float)x, 0f,transform.position.z + (float)z);
		GameObject popUpInst = Instantiate (popUpLong, placePos, Quaternion.Euler(0, angle, 0));

		popUpInst.GetComponent<PopUpLongController> ().wave.SetActive (false);
		popUpInst.GetComponent<PopUpLongController> ().appearingTime = (float)duration;
		popUpInst.GetComponent<PopUpLongController>().angle = angle;
		popUpInst.GetComponent<PopUpLongController>().augularSpeed = angularSpeed;
		popUpInst.GetComponent<PopUpLongController>().duration = durForLong;
		popUpInst.GetComponent<PopUpLongController>().expectedScaleX = lenForLong;
	}

	void PopUpBlueChangeInstan(double x, double z) {
		Vector3 placePos = new Vector3 (transform.position.x + (float)x, 0f,transform.position.z + (float)z);
		GameObject popUpInst = Instantiate (popUpBlueChange, placePos, transform.rotation);

		popUpInst.GetComponent<PopUpBlueContrllerTwo>().setDuration ((float)duration);
		popUpInst.GetComponent<PopUpBlueContrllerTwo>().expectedScale = expectedPopUpScale;

	}

	void PopUpBlueInstan(double x, double z) {
		Vector3 placePos = new Vector3 (transform.position.x + (float)x, 0f,transform.position.z + (float)z);
		GameObject popUpInst = Instantiate (popUpBlue, placePos, transform.rotation);
		
		popUpInst.GetComponent<PopUpBlueController>().setDuration ((float)duration);
		popUpInst.GetComponent<PopUpBlueController>().expectedScale = expectedPopUpScale;

	}
	
	void PopUpRedInstan(double x, double z) {
		Vector3 placePos = new Vector3 (transform.position.x + (float)x, 0f,transform.position.z + (float)z);
		GameObject popUpInst = Instantiate (popUpRed, placePos, transform.rotation);
		
		popUpInst.GetComponent<PopUpRedController>().setDuration ((float)duration);
		popUpInst.GetComponent<PopUpRedController>().expectedScale = expectedPopUpScale;

	}
	
	void PopUpRedChangeInstan(double x, double z) {
		Vector3 placePos = new Vector3 (transform.position.x + (float)x, 0f,transform.position.z + (float)z);
		GameObject popUpInst = Instantiate (popUpRedChange, placePos, transform.rotation);

		popUpInst.GetComponent<PopUpRedControllerTwo>().setDuration ((float)duration);
		popUpInst.GetComponent<PopUpRedControllerTwo>().expectedScale = expectedPopUpScale;
		
	}
}
