/*
 * Forwards a press on this button to the GameController object's MainMenuGlobalEventHandler,
 * passing the button's grandparent and the assigned cover.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DiffBtnEventHandler : MonoBehaviour, IPointerDownHandler {

	private GameObject controller;
	public GameObject btnCover;

	// Use this for initialization
	void Start () 
	{
		controller = GameObject.FindGameObjectWithTag ("GameController");
	}
	
	public void OnPointerDown (PointerEventData eventData) 
	{
		controller.GetComponent<MainMenuGlobalEventHandler>().OnDifficultyChange(transform.parent.transform.parent.gameObject, btnCover);
	}
}
