/*
 * Resets time scale, audio pause and frame rate. Once the main camera reaches y 0 and 0.1 seconds
 * pass, it enables the animator and the start object.
 */
using UnityEngine;
using System.Collections;

public class TextScaleChange : MonoBehaviour {

	Animator anim;
    public GameObject start;

	void Awake () 
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.targetFrameRate = 60;
	}
	
	void Start () 
	{
		StartCoroutine (StartAnimation());
		// Assigned after the coroutine starts; the coroutine reads it only after a wait.
		anim = GetComponent<Animator>();
	}
	
    IEnumerator StartAnimation()
    {
        while (true)
        {
            if (Mathf.Approximately(Camera.main.transform.position.y, 0))
            {
                yield return new WaitForSeconds(0.1f);
                anim.enabled = true;
				start.SetActive(true);
                break;
            }
            yield return null;
        }
        yield return null;
    }
}
