/*
 * Forwards a press to the GameController object's MainMenuGlobalEventHandler, passing the linked
 * song info, the parent object as the song text, and this song's preview window times.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SongBtnEventHandler : MonoBehaviour, IPointerDownHandler {

	private GameObject controller;
	public GameObject songInfo;
	public float previewStartTime;
	public float previewEndTime;

	// Use this for initialization
	void Start () 
	{
		controller = GameObject.FindGameObjectWithTag ("GameController");
	}
	
	public void OnPointerDown (PointerEventData eventData) 
	{
		controller.GetComponent<MainMenuGlobalEventHandler>().OnSongChange(songInfo, transform.parent.gameObject, previewStartTime, previewEndTime);
	}
}
