/*
 * Drives the pause menu: OnPause darkens the cover, pauses all audio and sets timeScale to 0, and
 * OnResume, OnRetry and OnQuit act on the player's choice. Since scaled time is frozen, every wait
 * here counts Time.realtimeSinceStartup, and the two button sounds ignore the listener pause so
 * they still play. OnResume hands the button's label to the Resume coroutine, which either
 * restarts play or, for OK, fades out and quits or reloads according to the title text.
 */
using UnityEngine;
using System.Collections;
using UI = UnityEngine.UI;

/// <summary>
/// Owns the pause state that GameController reads each tick; the state is static so it is reset in
/// Start on every game scene load, and on quitting to the menu.
/// </summary>
public class GameStateHandler : MonoBehaviour {

	public enum State {
		resume, pause
	}
	
	public GameObject ReadyGo;
	public UI.Image cover, PauseMessage;
	public UI.Button QuitBtn, ResumeBtn, RetryBtn;
	public UI.Text title;
	public static State state;

	
	private GamePauseMessageController gm;
	private float delay;

	public AudioSource confirmAudio, cancelAudio;

	// Use this for initialization
	void Start () {
		state = State.resume;
		gm = PauseMessage.gameObject.GetComponent<GamePauseMessageController>();

		confirmAudio.ignoreListenerPause = true;
		cancelAudio.ignoreListenerPause = true;
	}
	
	/// <summary>
	/// Only acts while playing, so repeated calls do nothing.
	/// </summary>
	public void OnPause () {
		if (state == State.resume) {
			cover.gameObject.SetActive(true);
			PauseMessage.gameObject.SetActive(true);
			state = State.pause;
			cover.color = new Color(cover.color.r, cover.color.g, cover.color.b, 0.67f); //darken a little a cover
			cancelAudio.Play ();
			AudioListener.pause = true; //audio off
			Time.timeScale = 0; //freeze all
		} 
	}
	
	public void OnResume () {
		if (state == State.pause) {
			confirmAudio.Play ();
			StartCoroutine (Resume(ResumeBtn.GetComponentInChildren<UI.Text>().text));
		} 
	}
	
	public void OnRetry () {
		confirmAudio.Play ();
		gm.StartScaleDown(RetryBtn.GetComponentInChildren<UI.Text>().text);
	}
	
	public void OnQuit () {
		confirmAudio.Play ();
		gm.StartScaleDown(QuitBtn.GetComponentInChildren<UI.Text>().text);
	}

	IEnumerator LoadLevel () {
		float start = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < start+delay) {
			yield return null;
		}
		// The tutorial's notes read the state too and have no handler to reset it.
		state = State.resume;
		Application.LoadLevel("MainMenu");
		yield return null;
	}

	IEnumerator ReLoadLevel () {
		float start = Time.realtimeSinceStartup;
		
		while (Time.realtimeSinceStartup < start+delay) {
			yield return null;
		}
		Application.LoadLevel(Application.loadedLevel);
		yield return null;
	}

	/// <summary>
	/// For Resume it waits for the message to shrink, shows ReadyGo with no delay and waits 2.5
	/// real seconds before unpausing.
	/// </summary>
	IEnumerator Resume(string BtnLabel) {
		gm.StartScaleDown();
		if (BtnLabel.Equals ("Resume")) {
			while (!gm.scaleDowned) {
				yield return null;
			}

			GameObject ob = Instantiate(ReadyGo, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
			ob.GetComponent<ReadyGoTextHandler>().delay = 0f;
			cover.color = new Color(cover.color.r, cover.color.g, cover.color.b, 0);
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start+2.5f) {
				yield return null;
			}
			
			cover.gameObject.SetActive(false);
			
			AudioListener.pause = false;
			// OnSongResume runs before state returns to resume, so MainLoop's first tick already
			// uses the moved chart origin.
			GetComponent<GameController>().OnSongResume ();
			PauseMessage.gameObject.SetActive(false);
			Time.timeScale = 1f;
			state = State.resume;
		}else if (BtnLabel.Equals ("OK")) {
			while (!gm.scaleDowned) {
				yield return null;
			}
			cover.color = new Color(cover.color.r, cover.color.g, cover.color.b, 0);
			// BeginFade returns a speed; the scene change then waits 1/speed real seconds, e.g.
			// 0.5 s for a speed of 2.
			float speed = gameObject.GetComponent<FadeController>().BeginFade (1);
			delay = (1/speed);
			if (title.text.Equals ("Are you sure you want to quit?")){
				StartCoroutine (LoadLevel());
			} else if (title.text.Equals ("Are you sure you want to retry?")){
				StartCoroutine (ReLoadLevel());
			}
		}
		yield return null;
	}
}
