/*
 * On the first press, fades and stops the music, plays a sound, fades the start text, spawns a
 * prefab in its place and plays the camera fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class OnTouchHandler : MonoBehaviour, IPointerDownHandler {

	public GameObject start;
	public GameObject startPrefab;
	private bool isPressed;
	public float songFadeDuration;
	public AudioSource bgm;
	public AudioSource se;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!isPressed)
		{
			Debug.Log("start is pressed");
			isPressed = true;
			StartCoroutine(FadeBGM());
			se.Play ();
			start.GetComponent<StartColorLerp>().StartDisapper();
			Instantiate(startPrefab, start.transform.position, Quaternion.identity);

			Camera.main.gameObject.GetComponent<Animator>().Play("CameraFade", -1, 0);
		}
	}

	IEnumerator FadeBGM()
	{
		float oriVolume = bgm.volume;
		while (true) 
		{
			// The fade is linear: a volume of 0.8 with a duration of 2 drops 0.4 per second and
			// reaches 0 after 2 seconds.
			bgm.volume = Mathf.Clamp(bgm.volume - Time.deltaTime / songFadeDuration * oriVolume, 0, oriVolume);
			if (Mathf.Approximately(bgm.volume, 0))
			{
				bgm.Stop();
				break;
			}
			yield return null;
		}
	}
}
