/*
 * Sets entered whenever any collider enters this trigger; the coroutine it starts only waits one
 * frame.
 */
using UnityEngine;
using System.Collections;

public class SliderReachTheEndHandler : MonoBehaviour {

	public bool entered;

	private Collider col;

	void OnTriggerEnter(Collider other)
	{
		entered = true;
		StartCoroutine (Execute());
	}



	IEnumerator Execute()
	{
		yield return null;
	}//IEnumerator

}
