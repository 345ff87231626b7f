/*
 * Runs the Retry and Quit buttons on the results screen. Each press plays a click, stops the
 * results music on the tagged MainController and shows the cover. It also marks the button as
 * used, starts a fade and loads a scene after the fade's length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BtnManager : MonoBehaviour {

	public Text RetryText;
	public GameObject cover;
	public Button Retry;
	public Button Quit;

	private PerformanceRecord pr;
	private float delay;
	public AudioSource audio;
	private GameObject controller;
	// Use this for initialization
	void Start () {
		pr = PerformanceRecord.pr;
		controller = GameObject.FindGameObjectWithTag("GameController");
	}

	public void OnRetry()
	{
		audio.Play ();
		controller.GetComponent<MainController> ().bgm.Stop ();
		cover.gameObject.SetActive(true);
		RetryText.color = new Color (0f, 1f, 0.215f, 1f);
		Retry.interactable = false;
		float speed = gameObject.GetComponent<FadeController>().BeginFade(1);
		// BeginFade returns a speed, so the wait lasts one fade; for example, a speed of 2 gives a
		// delay of 0.5 seconds.
		delay = 1 / speed;
		if (pr != null) {
			StartCoroutine (LoadLevel ());
		}
	}

	public void OnQuit()
	{
		audio.Play ();
		controller.GetComponent<MainController> ().bgm.Stop ();
		cover.gameObject.SetActive(true);
		Quit.gameObject.GetComponentInChildren<Text>().color = new Color (0f, 1f, 0.215f, 1f);
		Quit.interactable = false;

		float speed = gameObject.GetComponent<FadeController>().BeginFade(1);
		delay = 1 / speed;
		StartCoroutine (QuitLevel ());
	}

	IEnumerator QuitLevel()
	{
		yield return new WaitForSeconds (delay);
		Application.LoadLevel ("MainMenu");
		yield return null;
	}

	IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds (delay);
		Application.LoadLevel (pr.sceneName);
	}
}
