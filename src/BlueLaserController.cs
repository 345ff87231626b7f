/*
 * Drives a laser's glow by fading the "_TintColor" of its first child renderer between a dim and a
 * bright teal of equal alpha. Start shifts the x position for screen aspect and reads the fade
 * time base from the controller object. TurnON and TurnOFF fade over a quarter of that time, and
 * the delayed variants wait and then fade over half. Flickering and AutoOnAndOff both end by
 * turning this laser on and the object tagged RedLaser off.
 */
using System.Collections;
using UnityEngine;

public class BlueLaserController : MonoBehaviour {

	Renderer[] rend;
	float duration;
	bool isON, changing;

	public GameObject gameController;

	
	void Start () 
	{
		rend = GetComponentsInChildren<Renderer> ();
		
		//update the position regarding 
		float posX = transform.position.x;

		//aspect ratio * x coordinates
		float currentAspectR = (float)Screen.width / (float)Screen.height;
		float targetedAspectR = 1920.0f / 1080.0f;
		// Keeps the laser at the same place relative to screen width as at 16:9, e.g. at 4:3 the
		// ratio is 1.333 / 1.778 = 0.75, so x = 4 becomes 3.
		float posXUpdated = posX * (currentAspectR / targetedAspectR);
		
		transform.position = new Vector3 (posXUpdated, transform.position.y, transform.position.z);

		//store the number of duration
		if(gameController.name.Equals("GameController"))
		{
			duration = (float)gameController.GetComponent<GameController>().duration;
		}
		else
		{
			duration = (float)gameController.GetComponent<TutorialController>().duration;
		}

	}

	void Update () {
		
	}
	
	IEnumerator turningON()
	{
		bool exit = false;
		float accumTime = 0.0f;
		
		while (!exit) 
		{
			accumTime += Time.deltaTime;
			
			Color col = Color.Lerp (new Color (0.0f, 0.302f, 0.329f, 0.501f), new Color (0.529f, 0.960f, 1f, 0.501f), accumTime / (duration / 4.0f));
			
			// Only the first renderer found in Start is tinted; Color.Lerp clamps t, so the last
			// frame lands exactly on the bright colour.
			rend [0].material.SetColor ("_TintColor", col);
			
			if (accumTime >= duration / 4.0f) {
				accumTime = 0.0f;
				exit = true;
				changing = false;
			}
			
			yield return null;
		}
		
	}

	/// <summary>
	/// The delayed fade runs twice as long as the plain one, e.g. duration 8 gives a 4 s fade once
	/// the delay has passed.
	/// </summary>
	IEnumerator turningON(float delay)
	{
		//for the ghost example
		yield return new WaitForSeconds (delay);

		bool exit = false;
		float accumTime = 0.0f;
		
		while (!exit) 
		{
			accumTime += Time.deltaTime;
			
			Color col = Color.Lerp (new Color (0.0f, 0.302f, 0.329f, 0.501f), new Color (0.529f, 0.960f, 1f, 0.501f), accumTime / (duration / 2.0f));
			
			rend [0].material.SetColor ("_TintColor", col);
			
			if (accumTime >= duration / 2.0f) {
				accumTime = 0.0f;
				exit = true;
				changing = false;
			}
			
			yield return null;
		}
		
	}

	public void TurnONWithDelay(float delay)
	{
		isON = true;
		changing = true;
		
		StartCoroutine (turningON (delay));

	}
	
	public void TurnON()
	{
		isON = true;
		changing = true;
		
		StartCoroutine (turningON ());
	}
	
	IEnumerator turningOFF()
	{
		bool exit = false;
		float accumTime = 0.0f;
		
		while (!exit) 
		{
			accumTime += Time.deltaTime;
			
			Color col = Color.Lerp (new Color (0.529f, 0.960f, 1f, 0.501f), new Color (0.0f, 0.302f, 0.329f, 0.501f), accumTime / (duration / 4.0f));
			
			rend [0].material.SetColor ("_TintColor", col);
			
			if (accumTime >= duration / 4.0f) {
				accumTime = 0.0f;
				exit = true;
				changing = false;
			}
			
			yield return null;
		}
		
	}

	IEnumerator turningOFF(float delay)
	{
		//for the ghost example
		yield return new WaitForSeconds (delay);
		
		bool exit = false;
		float accumTime = 0.0f;
		
		while (!exit) 
		{
			accumTime += Time.deltaTime;
			
			Color col = Color.Lerp (new Color (0.529f, 0.960f, 1f, 0.501f), new Color (0.0f, 0.302f, 0.329f, 0.501f), accumTime / (duration / 2.0f));
			
			rend [0].material.SetColor ("_TintColor", col);
			
			if (accumTime >= duration / 2.0f) {
				accumTime = 0.0f;
				exit = true;
				changing = false;
			}
			
			yield return null;
		}
		
	}

	public void TurnOFFWithDelay(float delay)
	{
		isON = false;
		changing = true;
		
		StartCoroutine (turningOFF (delay));
	}

	public void TurnOFF()
	{
		isON = false;
		changing = true;
		
		StartCoroutine (turningOFF ());
	}
	
	public void StartFlickering()
	{
		StartCoroutine (Flickering ());
	}

	public void StartAutoOnAndOff()
	{
		StartCoroutine (AutoOnAndOff ());
	}
	
	IEnumerator AutoOnAndOff()
	{
		bool exit = false;
		float accumTime = 0.0f;
		
		while (!exit) 
		{
			accumTime += Time.deltaTime;
			
			// Waits one full duration before the handoff; the clamp makes factor exactly 1 once
			// accumTime reaches duration, so the check cannot be missed.
			float factor = Mathf.Clamp01(accumTime / duration);
			
			
			if(Mathf.Approximately(factor, 1.0f))
			{
				exit = true;
				accumTime = 0.0f;
				
				TurnON();
				
				GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().TurnOFF();		
			}
			
			yield return null;
		}	
	}

	IEnumerator Flickering()
	{
		bool exit = false;
		float accumTime = 0.0f;
		
		int count = 0;

		Color colorEnd = new Color (0.529f, 0.960f, 1f, 0.501f);
		Color colorStart = new Color (0.0f, 0.302f, 0.329f, 0.501f);

		while (!exit) 
		{
			// This is checked before the step, so after the fourth swap the handoff starts and the
			// rest of this pass still tints once more before the loop ends.
			if(count == 4)
			{
				exit = true;
				accumTime = 0.0f;
				
				TurnON();
				
				GameObject.FindGameObjectWithTag("RedLaser").GetComponent<RedLaserController>().TurnOFF();		
				
			}
			
			
			accumTime += Time.deltaTime;
			
			Color col = Color.Lerp (colorStart, colorEnd, accumTime / (duration / 4.0f));
			
			rend[0].material.SetColor("_TintColor", col);
			
			// Each swap reverses direction, so four swaps give dim to bright, bright to dim, and
			// again, each a quarter of the duration.
			if(accumTime >= duration / 4.0f)
			{
				Color temp = colorEnd;
				colorEnd = colorStart;
				colorStart = temp;
				
				accumTime = 0.0f;
				count++;
			}
			
			yield return null;
		}
		
	}
}
