/*
 * Runs the interactive tutorial as a numbered step machine: MainLoop sets up the screen for the
 * current value of state, waits until that value changes, then tears the step down. Steps advance
 * through onNext or from SongLoop, which spawns the step's notes from the p table and checks the
 * score after each four-second pass to move on or repeat. Horizontal swipes are read by checkSlide
 * from both Update and a repeating invoke, and become background colour changes through
 * attemptColorChange and changeBGColor. Escape opens a pause prompt that either resumes or fades
 * to the main menu, and that path writes the tutorial-passed file just as finishing does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TutorialController : MonoBehaviour {

    public GameObject popUpBlue;
	public GameObject popUpBlueChange;
	public GameObject popUpRed;
	public GameObject popUpRedChange;
    public GameObject popUpLong;
    public GameObject finger;
	public GameObject OnQuitCover;
	public GameObject OnLoadCover;
	public GameObject PauseMessage;
    public GameObject smallMessageBoard;
    public GameObject largeMessageBoard;
    public GameObject cover;
    public Text smbText;
    public Text lmbText;
    private BlueLaserController blueLaser;
    private RedLaserController redLaser;

	/// <summary>
	/// Active colour side; checkSlide uses it to discard motion toward the side already active, and
	/// attemptColorChange flips it as soon as a change starts.
	/// </summary>
	public bool isBlue = true;
	private ScoreHandler scoreHandler;
	private ComboHandler comboHandler;
	private AudioSource audio;
	public AudioSource confirmAudio;
	public AudioSource cancelAudio;

    /// <summary>
    /// Appearing time in seconds given to every spawned note; SongLoop spawns notes this long ahead
    /// of their scheduled time, finger hints wait half of it, and a background change lasts half of
    /// it.
    /// </summary>
    public double duration = 0;
	/// <summary>
	/// True after a blue or blue-change note is spawned, false after a red or red-change note; hold
	/// notes leave it as it was.
	/// </summary>
	public bool isPopUpBlue = true;
	/// <summary>
	/// True while changeBGColor runs; attemptColorChange ignores swipes until the fade clears it.
	/// </summary>
	public bool isBGChanging = false;
    /// <summary>
    /// Current tutorial step, read by MainLoop, PopUpInit and SongLoop; 0 waits for the first
    /// onNext and 13 is the closing message.
    /// </summary>
    private int state = 0;

    public bool isNoPopUp = true;
	public float laserFadeoutSpeed;
	public float expectedPopUpScale;

	enum BGColor{
		Blue, Red
	};

    /// <summary>
    /// Note schedule for the current step; PopUpInit overwrites only the slots it needs, and
    /// SongLoop treats the first null slot as the end of a pass. Slot 2 is never assigned here, so
    /// it stays null and always stops the scan.
    /// </summary>
    PopUpInstantiate[] p = new PopUpInstantiate[3];

    int readLen = 0;
    double readDuration = 0;

    /// <summary>
    /// Maps a finger id to its TouchProperties while that finger is down; checkSlide removes the
    /// entry when the touch ends or is cancelled.
    /// </summary>
    Hashtable touchTable;

    // fingerid; time, position

    public Button pauseBtn;

    /// <summary>
    /// Fingers whose movement checkSlide skips; an id stays here until its touch ends or is
    /// cancelled.
    /// </summary>
    List<int> invalidFingerIdList = new List<int>();

    /// <summary>
    /// Scales note x offsets to the screen's aspect ratio relative to 16:9.
    /// </summary>
    float displacementFactor;
    /// <summary>
    /// Guards OnPause so a second Escape does not replay the sound or reset the prompt; Cancel
    /// clears it.
    /// </summary>
    bool isPause = false;

    /// <summary>
    /// Adds the id once, so a repeated call leaves a single entry.
    /// </summary>
    public void AddInvalidFingerId(int id)
    {
        Debug.Log("addinvalidfingerid is called");
        if (!invalidFingerIdList.Contains(id))
        {
            invalidFingerIdList.Add(id);
        }
    }

    /// <summary>
    /// Returns true only if the id was in the list.
    /// </summary>
    public bool RemoveInvalidFingerId(int id)
    {
        return invalidFingerIdList.Remove(id);
    }

    public void onNext()
    {
        StartCoroutine(Next());
    }

    /// <summary>
    /// The step changes after a 0.1 s scaled wait, so the confirm sound starts first; MainLoop sees
    /// the new value on its next poll and runs the current step's teardown.
    /// </summary>
    IEnumerator Next()
    {
        confirmAudio.Play();
        yield return new WaitForSeconds(0.1f);

        state++;

        yield return null;
    }

    /// <summary>
    /// Handle of the running SongLoop; steps 5 and 6, and steps 8 and 9, share one run that the
    /// first of the pair starts and the second stops.
    /// </summary>
    Coroutine songLoop;

	/// <summary>
	/// Finds the handlers, lasers and text before MainLoop starts, since every step uses them;
	/// swipe polling by invoke begins only after two seconds.
	/// </summary>
	void Start(){
        
        Time.timeScale = 1;
        AudioListener.pause = false;

        // These two sources keep playing while AudioListener.pause is set, so pause, resume and
        // quit sounds are heard on the pause screen.
        confirmAudio.ignoreListenerPause = true;
        cancelAudio.ignoreListenerPause = true;

        scoreHandler = GameObject.FindGameObjectWithTag ("Score").GetComponent<ScoreHandler> ();
		comboHandler = GameObject.FindGameObjectWithTag ("Combo").GetComponent<ComboHandler> ();

        blueLaser = GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>();
        redLaser = GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>();

        // Replaces any inspector value with the second Text found in the board's hierarchy.
        lmbText = largeMessageBoard.GetComponentsInChildren<Text>()[1];

        Time.timeScale = 1f;
		AudioListener.pause = false;

        // With state still 0 no branch matches, so the table keeps its initial nulls.
        PopUpInit();
        touchTable = new Hashtable();

        // Keeps the display awake during the tutorial even without touches.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        QualitySettings.antiAliasing = 0;
        audio = GetComponent<AudioSource>();

        Application.targetFrameRate = 60;

        float screenRatio = (float)Screen.width/(float)Screen.height;
        float referenceRatio = 16f/9f;

        // On a 1920x1080 screen the factor is 1; on a 2160x1080 (2:1) screen it is 2 / 1.778 =
        // 1.125, so a note at x 2.4 is placed at 2.7.
        displacementFactor = screenRatio / referenceRatio;

        StartCoroutine (MainLoop ());
        // First call after two seconds, then every 0.005 s; with Update this can run checkSlide
        // twice in one frame, which TouchProperties.frame guards against.
        InvokeRepeating("CheckSlideLoop", 2, 0.005f);
    }

    void CheckSlideLoop()
    {
        // Same gate as Update: no swipes are read while the cover shows or in steps 0 and 1, so
        // step 1 is played on blue only.
        if(cover.activeSelf == false && state > 1)
        {
            checkSlide();
        }
    }

	void Update () {
        if (!cover.activeSelf && state > 1)
        {
            checkSlide();
        }
        
        // Escape pauses only while the loading cover is hidden.
        if(!OnLoadCover.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnPause();
        }
        

    }

	void OnPause () {
        if (!isPause) {
			isPause = true;
			cancelAudio.Play ();
			OnQuitCover.SetActive (true);
			PauseMessage.SetActive (true);
			// With time scale 0, Time.deltaTime is 0, so SongLoop's clock and any WaitForSeconds
			// freeze until Cancel restores it.
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
	}

	public void OnCancel(){
		cancelAudio.Play ();
		StartCoroutine (Cancel ());
	}

	public void OnQuit(){
		confirmAudio.Play ();
		StartCoroutine (Quit ());
	}

	/// <summary>
	/// Waits for the pause message to finish shrinking, then hides the cover and fades out; time
	/// scale stays 0, which ReturnToMainMenu handles by timing with real time.
	/// </summary>
	IEnumerator Quit(){
		GamePauseMessageController gm = PauseMessage.GetComponent<GamePauseMessageController> ();
		gm.StartScaleDown ();
		// Polled with yield null, which keeps running at time scale 0.
		while (!gm.scaleDowned) {
			yield return null;
		}

		OnQuitCover.SetActive (false);

		StartCoroutine (ReturnToMainMenu ());

		yield return null;
	}

	/// <summary>
	/// Waits for the pause message to shrink, then restores time, audio and the pause guard so
	/// Escape works again.
	/// </summary>
	IEnumerator Cancel(){
		GamePauseMessageController gm = PauseMessage.GetComponent<GamePauseMessageController> ();
		gm.StartScaleDown ();
		while (!gm.scaleDowned) {
			yield return null;
		}

		OnQuitCover.SetActive (false);
		Time.timeScale = 1;
		AudioListener.pause = false;

		isPause = false;
		yield return null;
	}

    /// <summary>
    /// Fills p for steps with a practice round and leaves other steps' tables as they were. Slots
    /// not written keep older values: step 12 writes null into slot 1 because step 9 left a note
    /// there.
    /// </summary>
    void PopUpInit()
    {
        int i = 0;

        if (state == 1)
        {
            p[i++] = new PopUpInstantiate("popUpBlue", 0, -1.2f, 2f);
        }
        else if (state == 5)
        {
            p[i++] = new PopUpInstantiate("popUpRed", 0, -1.2f, 2f);
        }
        else if (state == 6)
        {
            p[i++] = new PopUpInstantiate("popUpBlue", 1.4f, -1.8f, 2f);
        }
        else if(state == 8)
        {
            p[i++] = new PopUpInstantiate("popUpBlueChange", 0, -1.8f, 2f);
            p[i++] = new PopUpInstantiate("popUpRed", 2.4f, -2f, 3f);
        }
        else if(state == 9)
        {
            p[i++] = new PopUpInstantiate("popUpRedChange", 0, -1.8f, 2f);
            p[i++] = new PopUpInstantiate("popUpBlue", 2.4f, -2f, 3f);
        }
        else if(state == 12)
        {
            p[i++] = new PopUpInstantiate("popUpLong", 0, -3f, 2f, 1f, 0, -45, 2f);
            p[i++] = null;
        }
    }

	/// <summary>
	/// Each case shows the step's boards, starts any round, spins on yield null until state
	/// changes, then hides what it showed. A step with no case, such as 0 or any value past 13,
	/// just loops on the final yield.
	/// </summary>
	IEnumerator MainLoop(){
        while (true)
        {
            switch (state)
            {
                case 1:
                    largeMessageBoard.SetActive(false);
                    cover.SetActive(false);

                    smallMessageBoard.SetActive(true);
                    PopUpInit();
                    
                    blueLaser.TurnON();
                    
                    // Step 1 starts and stops its own SongLoop, so step 2's boards appear with the
                    // music stopped.
                    songLoop = StartCoroutine(SongLoop());
                    while(state == 1)
                    {
                        yield return null;
                    }
                    audio.Stop();
                    StopCoroutine(songLoop);

                    break;
                case 2:
                    lmbText.text = "Good! Now lets increase the difficulty\na little bit.";
                    largeMessageBoard.SetActive(true);
                    // The cover also turns swipe detection off until a later step hides it.
                    cover.SetActive(true);

                    smallMessageBoard.SetActive(false);

                    while(state == 2)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    break;

                case 3:
                    lmbText.text = "In the game, there are RED note and BLUE note.\nRED note is hit inside RED space where BLUE note is hit inside BLUE space.";
                    largeMessageBoard.SetActive(true);

                    while (state == 3)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    break;

                case 4:
                    lmbText.text = "Slide your finger to the LEFT to change to BLUE space.\nSlide your finger to the RIGHT to change to RED space.";
                    largeMessageBoard.SetActive(true);

                    while (state == 4)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    break;

                case 5:
                    // Steps 5 and 6 play in one SongLoop run; PopUpInit swaps the table between
                    // them, and SongLoop reads it from slot 0 because it changes state only right
                    // after resetting its index.
                    GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().StartAutoOnAndOff();
                    smbText.text = "Slide your finger to the RIGHT first, and then hit the RED note.\nGet all PERFECT to proceed.";
                    cover.SetActive(false);
                    smallMessageBoard.SetActive(true);
                    PopUpInit();
                    
                    songLoop = StartCoroutine(SongLoop());
                    
                    while(state == 5)
                    {
                        yield return null;
                    }
                    smallMessageBoard.SetActive(false);
                    break;

                // No new SongLoop here: the one started in step 5 keeps running and is stopped
                // when this step ends.
                case 6:
                    GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().StartAutoOnAndOff();
                    smbText.text = "Good! Now slide your finger back to the LEFT, then hit the BLUE note.\nGet all PERFECT to proceed.";
                    smallMessageBoard.SetActive(true);
                    PopUpInit();

                    while(state == 6)
                    {
                        yield return null;
                    }
                    audio.Stop();
                    // Stopping the shared run here ends the pair of rounds begun in step 5.
                    StopCoroutine(songLoop);
                    smallMessageBoard.SetActive(false);
                    break;

                case 7:
                    lmbText.text = "When you see a note flickering, that means the color is about to change.\n\nTry to slide to the appropriate direction just after hitting the note.";
                    largeMessageBoard.SetActive(true);
                    cover.SetActive(true);

                    while (state == 7)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    cover.SetActive(false);
                    break;

                case 8:
                    smbText.text = "Don't release your finger after hitting the BLUE note. Immdeately slide to RIGHT and hit the RED note.\nGet all PERFECT to proceed.";
                    smallMessageBoard.SetActive(true);
                    PopUpInit();

                    // Started here and kept through step 9, which stops it.
                    songLoop = StartCoroutine(SongLoop());

                    while(state == 8)
                    {
                        yield return null;
                    }
                    smallMessageBoard.SetActive(false);
                    break;

                case 9:
                    smbText.text = "Good! This time try for the RED flickering note. Slide to LEFT just after hitting the RED note.\nGet all PERFECT to proceed.";
                    smallMessageBoard.SetActive(true);
                    PopUpInit();

                    while(state == 9)
                    {
                        yield return null;
                    }
                    audio.Stop();
                    StopCoroutine(songLoop);

                    smallMessageBoard.SetActive(false);
                    break;

                case 10:
                    lmbText.text = "Other than the RED and BLUE note, there is also a HOLD note.\n\nHOLD note means you have to keep holding and following the note until it reaches the end of the track.";
                    largeMessageBoard.SetActive(true);
                    cover.SetActive(true);

                    while (state == 10)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    break;

                case 11:
                    lmbText.text = "HOLD note is independent of the space's color.\nWhich means you can hit the note in both BLUE and RED spaces.";
                    largeMessageBoard.SetActive(true);

                    while (state == 11)
                    {
                        yield return null;
                    }
                    largeMessageBoard.SetActive(false);
                    break;

                case 12:
                    smbText.text = "Keep holding and following the note until it reaches the end of the track.\nGet a PERFECT to proceed.";
                    cover.SetActive(false);
                    smallMessageBoard.SetActive(true);
                    PopUpInit();

                    songLoop = StartCoroutine(SongLoop());

                    while (state == 12)
                    {
                        yield return null;
                    }
                    audio.Stop();
                    StopCoroutine(songLoop);

                    smallMessageBoard.SetActive(false);
                    break;

                case 13:
                    lmbText.text = "Congrats! You have finished the tutorial. Well done!\nPlease press 'next' to start the game.";
                    largeMessageBoard.SetActive(true);
                    cover.SetActive(true);

                    while (state == 13)
                    {
                        yield return null;
                    }

                    largeMessageBoard.SetActive(false);
                    cover.SetActive(false);
                    // Reaching the end of the tutorial takes the same fade-out path as quitting
                    // from the pause screen.
                    StartCoroutine(ReturnToMainMenu());

                    break;
            }
            yield return null;
        }
	}

	/// <summary>
	/// FadeController returns a fade speed; the wait lasts its inverse, for example 0.5 s at speed
	/// 2. Real time is used so the wait also ends when quitting at time scale 0.
	/// </summary>
	IEnumerator ReturnToMainMenu(){
		float speed = gameObject.GetComponent<FadeController> ().BeginFade (1);
		float delay = 1 / speed;

		float start = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < start + delay) {
			yield return null;
		}

        // An empty marker file in persistent storage records that the tutorial was left; it is
        // created only if missing.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/tutorialpassed.dat"))
        {
            System.IO.FileStream file = System.IO.File.Create(Application.persistentDataPath + "/tutorialpassed.dat");
            file.Close();
        }



        Application.LoadLevel ("MainMenu");

		yield return null;
	}


    /// <summary>
    /// Plays the song from 6.1 s after a two-second scaled wait, spawns each note of p when its
    /// time comes, and after the last note waits until four seconds into the pass. It then judges
    /// the score, may advance state, clears score and combo, and starts the pass again from slot 0.
    /// </summary>
    IEnumerator SongLoop() {

        yield return new WaitForSeconds(2);
        
        float currentTime = 0;
        float resetTime = 4f;
        int i = 0;

        audio.time = 6.1f;
        audio.Play();

        while (true) {
            currentTime += Time.deltaTime;
            if (p[i] != null) {
                readDuration = p[i].Duration;
                // Notes spawn early by the appearing time: with a note time of 2 and duration 1,
                // the note spawns at 1 s into the pass and finishes appearing at 2 s.
                if (currentTime >= readDuration - duration)
                {
                    double x = p[i].X * displacementFactor;

                    if (p[i].PopUp.Equals("popUpBlue"))
                    {
                        PopUpBlueInstan(x, p[i].Z);
                        isPopUpBlue = true;
                    }
                    else if (p[i].PopUp.Equals("popUpRed"))
                    {
                        PopUpRedInstan(x, p[i].Z);
                        isPopUpBlue = false;
                    }
                    else if (p[i].PopUp.Equals("popUpRedChange"))
                    {
                        PopUpRedChangeInstan(x, p[i].Z);
                        // A red-change note makes the blue laser flicker, hinting at the coming
                        // switch to blue.
                        GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().StartFlickering();
                        isPopUpBlue = false;
                    }
                    else if (p[i].PopUp.Equals("popUpBlueChange"))
                    {
                        PopUpBlueChangeInstan(x, p[i].Z);
                        // A blue-change note makes the red laser flicker, hinting at the coming
                        // switch to red.
                        GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().StartFlickering();
                        isPopUpBlue = true;
                    }
                    else if (p[i].PopUp.Equals("popUpLong"))
                    {
                        PopUpLongInstan(x, p[i].Z, p[i].durationForPopUpLong, p[i].angle, p[i].angularSpeed, p[i].lengthForLong);
                    }
                    // Advancing past a spawned note means each slot fires once per pass.
                    i++;
                }
            }
            else if (currentTime >= resetTime)
            {
                currentTime = 0;
                i = 0;

                // In steps 8 and 9 a score under 400 repeats the pass and restarts the step's
                // laser cycle; 400 or more advances to the next step.
                if (state == 8 || state == 9)
                {
                    if (scoreHandler.score < 400 && state == 8)
                        GameObject.FindGameObjectWithTag("BlueLaser").GetComponent<BlueLaserController>().StartAutoOnAndOff();
                    else if (scoreHandler.score < 400 && state == 9)
                        GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().StartAutoOnAndOff();
                    else
                        state+=1;
                }

                // These steps advance only on a score of exactly 200; any other score repeats the
                // pass. The check runs after the block above, so a step just raised from 8 to 9 is
                // not tested again here.
                if (state == 1 || state == 5 || state == 6 || state == 12)
                {
                    if (scoreHandler.score == 200)
                        state+=1;
                }

                // The score clears on every pass, so each attempt is judged on its own.
                scoreHandler.score = 0;
                comboHandler.Reset();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Collects each finger's horizontal movement across frames and turns a fast enough swipe into
    /// a colour change. A finger triggers at most once per touch, and a finger whose accumulated
    /// time reaches 0.5 s without a trigger does nothing more until it is lifted.
    /// </summary>
    void checkSlide()
    {
        int touchCount = Input.touchCount;

        for (int i = 0; i < touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                Touch t = Input.GetTouch(i);

                if (invalidFingerIdList.Contains(t.fingerId))
                {
                    continue;
                }
                // The first Moved report only records that frame's movement; thresholds are tested
                // from the next report on.
                if (!touchTable.Contains(t.fingerId))
                {
                    TouchProperties newProperty = new TouchProperties(t.deltaTime, t.deltaPosition);
                    touchTable.Add(t.fingerId, newProperty);
                }

                else
                {
                    TouchProperties readProp = (TouchProperties)touchTable[t.fingerId];
                    if (readProp.deltaTime < 0.5f && !readProp.isTriggered)
                    {
                        // Screen.width / 12 is integer division: on a 1920 px wide screen the
                        // threshold is 160 px. Movements of 60, 70 and 40 px sum to 170, and the
                        // next check triggers the change to red.
                        if (readProp.deltaPosition.x > Screen.width / 12)
                        {
                            readProp.isTriggered = true;
                            attemptColorChange(BGColor.Red);
                            Debug.Log("right triggered! " + readProp.deltaPosition.x + " " + readProp.deltaTime);
                        }
                        else if (readProp.deltaPosition.x < -Screen.width / 12)
                        {
                            readProp.isTriggered = true;
                            attemptColorChange(BGColor.Blue);
                            Debug.Log("left triggered! " + readProp.deltaPosition.x + " " + readProp.deltaTime);
                        }
                        else if (readProp.frame != Time.frameCount)
                        {
                            readProp.frame = Time.frameCount;
                            readProp.deltaPosition += t.deltaPosition;
                            readProp.deltaTime += t.deltaTime;
                            // Motion toward the side already active clears the accumulated x and
                            // time: while blue, a frame moving 10 px left restarts the count, so
                            // only motion toward the other colour adds up.
                            if (isBlue && t.deltaPosition.x < 0 || (!isBlue && t.deltaPosition.x > 0))
                            {
                                readProp.dpos.x = 0f;
                                readProp.deltaTime = 0f;
                            }
                        }
                    }
                }
            }

            else if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
                Touch t = Input.GetTouch(i);

                if (touchTable.Contains(t.fingerId))
                {
                    touchTable.Remove(t.fingerId);
                    Debug.Log(t.fingerId + " is removed");
                }

                if (invalidFingerIdList.Contains(t.fingerId))
                {
                    invalidFingerIdList.Remove(t.fingerId);
                }
            }
        }
    }

    /// <summary>
    /// Starts a background fade only when the requested colour differs from the current side and no
    /// fade is running; otherwise the swipe is dropped.
    /// </summary>
    void attemptColorChange(BGColor col)
    {
        if(!isBGChanging)
        {
            if(col == BGColor.Blue && !isBlue)
            {
                isBGChanging = true;
                // The side flips before the fade starts, so checkSlide judges later motion against
                // the new colour at once.
                isBlue = true;
                StartCoroutine(changeBGColor(new Color(0f / 255f, 192f / 255f, 255f / 255f, 1f)));
            }
            else if(col == BGColor.Red && isBlue)
            {
                isBGChanging = true;
                isBlue = false;
                StartCoroutine(changeBGColor(new Color(255f / 255f, 0f / 255f, 0f / 255f, 1f)));
            }
        }
    }

	/// <summary>
	/// Sets isNoPopUp back to true once the appearing time has passed.
	/// </summary>
	IEnumerator attemptNoPopUpchange(){
		yield return new WaitForSeconds ((float)duration);
		isNoPopUp = true;
	}

	/// <summary>
	/// Blends from the current background colour to the target over half the appearing time: with
	/// duration 1, a quarter second in, the colour is halfway.
	/// </summary>
	IEnumerator changeBGColor(Color col){
		GameObject bg = GameObject.FindGameObjectWithTag("BG");
		Color col_start = bg.GetComponent<Renderer>().material.color;

		float accumTime = 0f;
        bool exit = false;

        

        while (!exit)
		{
			accumTime += Time.deltaTime;

            // With duration 0 the division gives infinity, Lerp clamps it to the target, and the
            // loop ends on its first frame.
            bg.GetComponent<Renderer>().material.color = Color.Lerp(col_start, col, accumTime / ((float)duration / 2.0f));

			if (accumTime >= (float)duration / 2.0f)
			{
				isBGChanging = false;
				exit = true;

            }

			yield return null;
		}

    }

    /// <summary>
    /// Fades the background to black over twice the appearing time, then loads the rank scene.
    /// </summary>
    IEnumerator BGColorFadeOut() {
		GameObject bg = GameObject.FindGameObjectWithTag("BG");
		Color col_start = bg.GetComponent<Renderer>().material.color;

		Color col = new Color (0, 0, 0);

		float accumTime = 0f;
		bool exit = false;

        

        while (!exit)
		{
			accumTime += Time.deltaTime;

            bg.GetComponent<Renderer>().material.color = Color.Lerp(col_start, col, accumTime / ((float)duration * 2.0f));

			if (accumTime >= (float)duration * 2.0f)
			{
				isBGChanging = false;
				exit = true;
				Application.LoadLevel ("rank");
			}

			yield return null;
		}
    }

	/// <summary>
	/// Spawns a tap hint after the delay, two units nearer on z than the note, and gives it half
	/// the appearing time as its own duration.
	/// </summary>
	IEnumerator FingerInstan(float delay, Vector3 position){

		yield return new WaitForSeconds (delay);

		position = new Vector3(position.x, position.y, position.z - 2f);

		GameObject obj = Instantiate (finger, position, Quaternion.identity); 


		obj.GetComponent<FingerHandler> ().duration = (float)duration / 2f;

		yield return null;
	}

	/// <summary>
	/// Same as FingerInstan but sets the hint to a right slide, used after blue-change notes.
	/// </summary>
	IEnumerator FingerSlideRightInstan(float delay, Vector3 position){

		yield return new WaitForSeconds (delay);

		position = new Vector3(position.x, position.y, position.z - 2f);

		GameObject obj = Instantiate (finger, position, Quaternion.identity); 

		obj.GetComponent<FingerHandler> ().duration = (float)duration / 2f;
		obj.GetComponent<FingerHandler> ().fingerState = FingerHandler.FingerState.SlideRight;

		yield return null;
	}

	/// <summary>
	/// Same as FingerInstan but sets the hint to a left slide, used after red-change notes.
	/// </summary>
	IEnumerator FingerSlideLeftInstan(float delay, Vector3 position){

		yield return new WaitForSeconds (delay);

		position = new Vector3(position.x, position.y, position.z - 2f);

		GameObject obj = Instantiate (finger, position, Quaternion.identity); 

		obj.GetComponent<FingerHandler> ().duration = (float)duration / 2f;
		obj.GetComponent<FingerHandler> ().fingerState = FingerHandler.FingerState.SlideLeft;

		yield return null;
	}

    /// <summary>
    /// Spawns a hold hint slightly above and one unit nearer than the note's touch point, and tells
    /// it how long to hold and which object to follow.
    /// </summary>
    IEnumerator FingerHoldInstan(float delay, Vector3 position, float holdDur, GameObject popUp)
    {

        yield return new WaitForSeconds(delay);

        position = new Vector3(position.x, position.y + 0.1f, position.z - 1f);

        GameObject obj = Instantiate(finger, position, Quaternion.identity);

        obj.GetComponent<FingerHandler>().duration = (float)duration / 2f;
        obj.GetComponent<FingerHandler>().fingerState = FingerHandler.FingerState.Hold;
        obj.GetComponent<FingerHandler>().holdDuration = holdDur;
        obj.GetComponent<FingerHandler>().touchPoint = popUp.transform.GetChild(1).GetChild(0).gameObject;

        yield return null;
    }

    /// <summary>
    /// Spawns a hold note at the controller's position plus the offset on the ground plane, turned
    /// by angle about y, and passes it the appearing time, turn speed, hold time and target length.
    /// </summary>
    void PopUpLongInstan(double x, double z, float durForLong, float angle, float angularSpeed, float lenForLong)
    {
        Vector3 firstpos = new Vector3(this.transform.position.x + (float)x, 0f, this.transform.position.z + (float)z);
        GameObject popup = Instantiate(popUpLong, firstpos, Quaternion.Euler(0,angle,0));
        popup.GetComponent<PopUpLongController>().wave.SetActive(false);
        popup.GetComponent<PopUpLongController>().appearingTime = (float)duration;
        popup.GetComponent<PopUpLongController>().angle = angle;
        popup.GetComponent<PopUpLongController>().augularSpeed = angularSpeed;
        popup.GetComponent<PopUpLongController>().duration = durForLong;
        popup.GetComponent<PopUpLongController>().expectedScaleX = lenForLong;

        popup.GetComponent<PopUpLongController>().isTutorial = true;

        // The hint starts at the note's own touch point, child 0 of child 1, not at the spawn
        // point.
        firstpos = popup.transform.GetChild(1).GetChild(0).position;
        StartCoroutine(FingerHoldInstan((float)duration / 2f, firstpos, durForLong, popup));
    }

    /// <summary>
    /// Spawns a blue note that announces a change to red, then schedules the right-slide hint for
    /// halfway through its appearing time.
    /// </summary>
    void PopUpBlueChangeInstan(double x, double z)
	{
		Vector3 vec = new Vector3 (this.transform.position.x + (float)x, 
			0, this.transform.position.z + (float)z);

        GameObject obj = Instantiate(popUpBlueChange, vec, this.transform.rotation);
        obj.GetComponent<PopUpBlueContrllerTwo>().setDuration((float)duration);
        obj.GetComponent<PopUpBlueContrllerTwo>().expectedScale = expectedPopUpScale;
        obj.GetComponent<PopUpBlueContrllerTwo>().isTutorial = true;

        StartCoroutine (FingerSlideRightInstan ((float)duration / 2f, vec));

	}
		

	/// <summary>
	/// Spawns a blue note on the ground plane offset from this controller and schedules a tap hint
	/// for halfway through its appearing time; with duration 1 the hint appears at 0.5 s.
	/// </summary>
	void PopUpBlueInstan(double x, double z){
		Vector3 vec = new Vector3 (this.transform.position.x + (float)x, 
			0, this.transform.position.z + (float)z);
		
		GameObject obj = Instantiate (popUpBlue, vec, this.transform.rotation); 
        obj.GetComponent<PopUpBlueController>().setDuration((float)duration);
        obj.GetComponent<PopUpBlueController>().expectedScale = expectedPopUpScale;
        obj.GetComponent<PopUpBlueController>().isTutorial = true;

        StartCoroutine (FingerInstan ((float)duration / 2f, vec));
	}

	/// <summary>
	/// Red counterpart of PopUpBlueInstan, with the same placement and hint timing.
	/// </summary>
	void PopUpRedInstan(double x, double z){
		Vector3 vec = new Vector3 (this.transform.position.x + (float)x, 
			0, this.transform.position.z + (float)z);
		
		GameObject obj = Instantiate (popUpRed, vec, this.transform.rotation); 
        obj.GetComponent<PopUpRedController>().setDuration((float)duration);
        obj.GetComponent<PopUpRedController>().expectedScale = expectedPopUpScale;
        obj.GetComponent<PopUpRedController>().isTutorial = true;

        StartCoroutine (FingerInstan ((float)duration / 2f, vec));
	}

	/// <summary>
	/// Spawns a red note that announces a change to blue, then schedules the left-slide hint for
	/// halfway through its appearing time.
	/// </summary>
	void PopUpRedChangeInstan(double x, double z){
		Vector3 vec = new Vector3 (this.transform.position.x + (float)x, 
			0, this.transform.position.z + (float)z);

		GameObject obj = Instantiate (popUpRedChange, vec, this.transform.rotation); 
        obj.GetComponent<PopUpRedControllerTwo>().setDuration((float)duration);
        obj.GetComponent<PopUpRedControllerTwo>().expectedScale = expectedPopUpScale;
        obj.GetComponent<PopUpRedControllerTwo>().isTutorial = true;
        StartCoroutine (FingerSlideLeftInstan ((float)duration / 2f, vec));
	}
		
	/// <summary>
	/// Per-finger accumulator for checkSlide: summed movement, summed time, whether this touch has
	/// already changed colour, and the last frame counted.
	/// </summary>
	private class TouchProperties {
		private float dtime;
		public Vector2 dpos;
		bool tri;
		// The frame whose movement was last added: Update and CheckSlideLoop both run checkSlide.
		public int frame = Time.frameCount;

		/// <summary>
		/// Starts with the first frame's movement and time; isTriggered begins false, and frame is
		/// the current frame, so that movement is not added again in the same frame.
		/// </summary>
		public TouchProperties(float time, Vector2 pos) {
			dtime = time;
			dpos = pos;
		}

		public bool isTriggered {
			get {
				return tri;
			}
			set {
				tri = value;
			}
		}

		public float deltaTime {
			get {
				return dtime;
			}
			set {
				dtime = value;
			}
		}

		public Vector2 deltaPosition {
			get {
				return dpos;
			}
			set {
				dpos = value;
			}
		}
	}
}
