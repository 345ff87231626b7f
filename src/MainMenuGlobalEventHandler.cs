using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Main menu controller: it owns song selection, preview playback, the difficulty toggle, pause and
/// quit dialogs, and scene loading. The isSongChanging and isDiffChanging flags drop input while a
/// fade is running.
/// </summary>
public class MainMenuGlobalEventHandler : MonoBehaviour {

	private enum Difficulty{Normal, Hard};
	public GameObject defaultSongInfo;
	public GameObject cover;
	public GameObject PauseMessage;
	public GameObject WariningMessage;

	private GameObject previousSongInfo;
	private GameObject previousSongText;
	private GameObject toBeUpdatedSongInfo;
	private GameObject btnCover;
	private GameObject normalBtn, hardBtn;
	private bool isSongChanging, isDiffChanging;

	public int targetFontSize, oriFontSize;
	public Color targetSongTextColor, oriSongTextColor;
	public Color defaultBtnColor, normalBtnColor, hardBtnColor;
	public float fadeDuration, songPreviewDelay, songFadeDuration;

	// audio
	private AudioSource bgm;
	private AudioSource songPreview;
	public AudioSource choseSong, changeDiff, startGame, confirm;

	//song preview
	private float previewCountDown;
	private float previewStartTime;
	private float previewEndTime;
	// song and difficulty
	private Difficulty diff;

	private float delay;
	private IEnumerator songPreviewContoller;
	private bool isChangingScene;
	private bool isPaused;

	void Awake()
	{
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		AudioListener.pause = false;

		previousSongInfo = null;
		previousSongText = null;
		isSongChanging = false;
		isDiffChanging = false;
		diff = MainMenuGlobalEventHandler.Difficulty.Normal;

		bgm = gameObject.GetComponent<AudioSource>();
		songPreview = null;

		songPreviewContoller = SongPreviewController();
		StartCoroutine(songPreviewContoller);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(!isChangingScene && !isPaused)
			{
				OnPause();
			}
		}
	}

	public void OnWarning()
	{
		cover.SetActive(true);
		WariningMessage.SetActive(true);
		isPaused = true;
	}

	public void OnCancelWarning()
	{
		StartCoroutine(CancelWarning());
	}

	IEnumerator CancelWarning()
	{
		confirm.Play();
		GamePauseMessageController gm = WariningMessage.GetComponent<GamePauseMessageController>();
		gm.StartScaleDown();
		while(!(gm.scaleDowned)){yield return null;}
		cover.SetActive(false);
		isPaused = false;
		yield return null;
	}

	void OnPause()
	{
		cover.SetActive(true);
		PauseMessage.SetActive(true);
		changeDiff.Play();
		isPaused = true;
	}

	public void OnCancel()
	{
		StartCoroutine(Cancel());
	}

	public void OnQuit()
	{
		StartCoroutine(Quit());
	}

	IEnumerator Quit()
	{
		confirm.Play();
		GamePauseMessageController gm = PauseMessage.GetComponent<GamePauseMessageController>();
		gm.StartScaleDown();
		while(!(gm.scaleDowned)){yield return null;}
		Application.Quit();
		yield return null;
	}

	IEnumerator Cancel()
	{
		changeDiff.Play();
		GamePauseMessageController gm = PauseMessage.GetComponent<GamePauseMessageController>();
		gm.StartScaleDown();
		while(!(gm.scaleDowned)){yield return null;}
		cover.SetActive(false);
		isPaused = false;
		yield return null;
	}

	/* Called when startGameBtn is pressed.
	 * Controlls the global program caused by pressing 
	 * the startGameBtn:
	 * 1. Fade out game
	 * 2. Stop the song preview
	 * 3. fade out
	 * 4. Load one of the 4 levels
	 */
	public void StartGame(string songName)
	{
		float speed = gameObject.GetComponent<FadeController>().BeginFade(1);
		// The wait is the fade's length, the reciprocal of its speed. For example, a speed of 0.5
		// makes the load wait 2 seconds.
		delay = 1 / speed;
		startGame.Play();
		StopCoroutine(songPreviewContoller);
		// This throws if no song has been chosen yet, because songPreview stays null until
		// OnSongChange runs.
		songPreview.Stop();
		
		Color coverColor = cover.GetComponent<Image>().color;
		// The cover is made transparent before it is shown, so it blocks clicks during the scene
		// change without hiding the fade.
		cover.GetComponent<Image>().color = new Color(coverColor.r, coverColor.g, coverColor.b, 0);
		cover.SetActive(true);
		isChangingScene = true;
		this.StartCoroutine(LoadLevel(songName));
	}

	/* Called when tutorialBtn is pressed.
	 * Controlls the global program caused by pressing 
	 * the tutorialBtn:
	 * 1. Fade out game
	 * 2. Stop the song preview
	 * 3. fade out
	 * 4. Load Tutorial
	 */
	public void StartTutorial()
	{
		float speed = gameObject.GetComponent<FadeController>().BeginFade(1);
		delay = 1 / speed;
		confirm.Play();
		
		// Unlike StartGame, this can run before any song is chosen, so each reference is checked
		// first.
		if(songPreviewContoller != null)
		{
			StopCoroutine(songPreviewContoller);
		}
		if(songPreview != null)
		{
			songPreview.Stop();
		}else{
			if(bgm.isPlaying)
				bgm.Stop();
		}
		
		Color coverColor = cover.GetComponent<Image>().color;
		cover.GetComponent<Image>().color = new Color(coverColor.r, coverColor.g, coverColor.b, 0);
		cover.SetActive(true);
		isChangingScene = true;
		StartCoroutine(LoadTutorial());
	}

	//Load Tutorial
	IEnumerator LoadTutorial()
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel("tutorial");
	}

	//Load one of the 4 levels
	IEnumerator LoadLevel(string songName)
	{
		yield return new WaitForSeconds(delay);
		// Only "GlouriousMorning" loads a scene. "Test" just logs, and any other name does nothing
		// after the wait.
		if(songName.Equals("GlouriousMorning"))
		{
			if(diff == Difficulty.Normal)
			{
				Application.LoadLevel("Glourious_morning_normal");
			}else{
				Application.LoadLevel("Glourious_morning_hard");
			}
		}else if(songName.Equals("Test")){
			if(diff == Difficulty.Normal)
			{
				Debug.Log("Application.LoadLevel: Test normal");
			}else{
				Debug.Log("Application.LoadLevel: Test hard");
			}
		}
	}

	/* Called when a song btn is pressed
	 * sets up the actions taken when a song is chosen
	 */
	public void OnSongChange(GameObject currentSongInfo, GameObject currentSongText, float targetStartTime, float targetEndTime)
	{
		if (!isSongChanging)
		{
			// if no prev songInfo pressed. change prev to current
			if (previousSongInfo == null)
			{
				choseSong.Play();
				bgm.Stop();
				previewStartTime = targetStartTime;
				previewEndTime = targetEndTime;
				// The preview waits for the text scale-up fade to finish and then for
				// songPreviewDelay.
				previewCountDown = songPreviewDelay + fadeDuration;
				songPreview = currentSongInfo.GetComponent<AudioSource>();

				defaultSongInfo.SetActive(false);
				toBeUpdatedSongInfo = currentSongInfo;
				isSongChanging = true;
				// 上浮当前text
				StartCoroutine(ScaleUpText(currentSongText.GetComponent<Text>()));		
			}else {
				// Choosing the current song again is ignored, so the preview and the text scale
				// are not restarted.
				if (previousSongInfo.name.Equals(currentSongInfo.name))
				{
					Debug.Log("This song has already been chosen!");
						return;
				}

				choseSong.Play();
				previewCountDown = songPreviewDelay + fadeDuration;
				if (songPreview.isPlaying)
				{
					songPreview.Stop();
				}
				previewStartTime = targetStartTime;
				previewEndTime = targetEndTime;
				songPreview = currentSongInfo.GetComponent<AudioSource>();

				toBeUpdatedSongInfo = currentSongInfo;
				isSongChanging = true;
				// 上浮当前text
				StartCoroutine(ScaleUpText(currentSongText.GetComponent<Text>()));
				// 下沉上一个text
				StartCoroutine(ScaleDownText(previousSongText.GetComponent<Text>()));
			}
				
		}	
	}
		
	/* Called when a difficulty information is chosen.
	 */
	public void OnDifficultyChange(GameObject btn, GameObject _btnCover)
	{
		// Presses during a colour fade are dropped, so diff changes only once the fade has
		// finished.
		if (!isDiffChanging)
		{
			// return is same diff btn is pressed
			if (btn.GetComponentInChildren<Text>().text.Equals(diff.ToString()))
				return;

			btnCover = _btnCover;
			btnCover.SetActive(true);
			isDiffChanging = true;
			changeDiff.Play();
			// This assumes a song is already selected, because previousSongInfo is null until the
			// first ScaleUpText completes.
			SongHighestRecord record = previousSongInfo.GetComponent<SongHighestRecord>();
			record.AttemptChangeRecord();
			StartCoroutine(ChangeDiff());
		}
	}

	//Controls song preview. 
	IEnumerator SongPreviewController()
	{
		bool exit = false;
		while (!exit) 
		{
			if (songPreview != null)
			{
				// Play the preview after a certain count
				if (previewCountDown > 0) 
				{
					previewCountDown -= Time.deltaTime;
				} else {
					float totalTime = 0;
					songPreview.time = previewStartTime;
					songPreview.volume = 0;
					songPreview.Play();
					while (songPreview.isPlaying) 
					{
						// fade in
						if (songPreview.time < (previewEndTime - songFadeDuration)) {
							totalTime += Time.deltaTime;
							songPreview.volume = Mathf.Clamp01(totalTime / songFadeDuration);
							// to maintain the volume at fade out: the timer stops at the fade's length
							totalTime = songPreview.volume * songFadeDuration;
						} else {// fade out
							totalTime -= Time.deltaTime;
							songPreview.volume = Mathf.Clamp01(totalTime / songFadeDuration);
							// reset timer after 
							if (Mathf.Approximately(songPreview.volume, 0))
							{
								previewCountDown = songPreviewDelay + fadeDuration;
								break;
							}
						}
						yield return null;
					}
				}
			}
			yield return null;
		}
	}


	//Controls the color chanigng when a diff btn is pressed.
	IEnumerator ChangeDiff()
	{
		float timer = 0;
		bool exit = false;

		Image normal = normalBtn.GetComponent<Image>();
		Image hard = hardBtn.GetComponent<Image>();
		if (diff == MainMenuGlobalEventHandler.Difficulty.Normal)
		{// normal -> hard
			while (!exit)
			{
				timer += Time.deltaTime;
				Color colorNormal = Color.Lerp(normalBtnColor, defaultBtnColor, timer / fadeDuration);
				Color colorHard = Color.Lerp(defaultBtnColor, hardBtnColor, timer / fadeDuration);

				normal.color = colorNormal;
				hard.color = colorHard;
				if (timer / fadeDuration >= 1)
				{
					exit = true;
					diff = MainMenuGlobalEventHandler.Difficulty.Hard;
					isDiffChanging = false;
					btnCover.SetActive(false);
				}
				yield return null;
			}
		}else{// hard -> normal
			while (!exit)
			{
				timer += Time.deltaTime;
				Color colorNormal = Color.Lerp(defaultBtnColor, normalBtnColor, timer / fadeDuration);
				Color colorHard = Color.Lerp(hardBtnColor, defaultBtnColor, timer / fadeDuration);

				normal.color = colorNormal;
				hard.color = colorHard;
				if (timer / fadeDuration >= 1)
				{
					exit = true;
					diff = MainMenuGlobalEventHandler.Difficulty.Normal;
					isDiffChanging = false;
					btnCover.SetActive(false);
				}
				yield return null;
			}
		}

		yield break;
	}


	//Controls the text scale acale change when a song formation is chosen
	IEnumerator ScaleUpText (Text text) 
	{

		float timer = 0;
		bool exit = false;
		while (!exit)
		{
			timer += Time.deltaTime;
			Color color = Color.Lerp(oriSongTextColor, targetSongTextColor, timer / fadeDuration);
			// The cast to int truncates, so the size grows in whole steps. For example, sizes 20
			// to 30 at the half-way point give 25.
			int factor = (int)((timer / fadeDuration) * (targetFontSize - oriFontSize));
			text.fontSize = oriFontSize + factor;
			text.color = color;

			if (text.fontSize > targetFontSize)
			{
				text.fontSize = targetFontSize;
			}

			// when fade out completes
			if (timer / fadeDuration >= 1)
			{
				exit = true;
				// deselect from prev info
				if (previousSongInfo != null)
				{
					previousSongInfo.SetActive(false);
				}
				// update prev info
				previousSongInfo = toBeUpdatedSongInfo;
				previousSongText = text.gameObject;
				// activate the song difficulty btns
				toBeUpdatedSongInfo.SetActive(true);
				// revert normal / hard btns
				Image[] imageList = toBeUpdatedSongInfo.GetComponentsInChildren<Image>();
				int count = 0;
				Debug.Log(imageList.Length);
				foreach (Image ima in imageList) 
				{
					Debug.Log(ima.name);
					if (ima.name.Equals("Normal"))
					{
						normalBtn = ima.gameObject;
						count++;
					}else if(ima.name.Equals("Hard")){
						hardBtn = ima.gameObject;
						count++;
					}
					if(count == 2)
					{
						break;
					}
				}
				diff = Difficulty.Normal;
				normalBtn.GetComponent<Image>().color = normalBtnColor;
				hardBtn.GetComponent<Image>().color = defaultBtnColor;

				// song selection is completed
				isSongChanging = false;
			}
			yield return null;
		}
		yield break;
	}

	IEnumerator ScaleDownText (Text text)
	{

		float timer = 0;
		bool exit = false;
		while (!exit)
		{
			timer += Time.deltaTime;
			Color color = Color.Lerp(targetSongTextColor, oriSongTextColor, timer / fadeDuration);
			int factor = (int)((timer / fadeDuration) * (targetFontSize - oriFontSize));
			text.fontSize = targetFontSize - factor;
			text.color = color;

			if (text.fontSize < oriFontSize)
			{
				text.fontSize = oriFontSize;
			}

			if (timer / fadeDuration >= 1)
			{
				exit = true;
			}
			yield return null;
		}
		yield break;
	}
}
