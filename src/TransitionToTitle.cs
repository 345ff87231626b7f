/*
 * Resets time scale, audio pause and the 60 fps target, then loads the Title scene after half a
 * second.
 */
using UnityEngine;
using System.Collections;

public class TransitionToTitle : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.targetFrameRate = 60;
		StartCoroutine(StartTransition());
	}

	IEnumerator StartTransition()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Title");
	}
}
