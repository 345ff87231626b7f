/*
 * Pulses the start text's alpha between full and 0.4 while enabled. On StartDisapper it fades the
 * text to transparent and destroys the object. Escape quits the app.
 */
using UnityEngine;
using System.Collections;

public class StartColorLerp : MonoBehaviour {
    
	TextMesh myTextMesh;
	public float flickeringPeriod;
	public float disappearDuration;
	public GameObject touchArea;
	Coroutine colorLerp;


	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

    void OnEnable()
    {
        myTextMesh = GetComponent<TextMesh>();
		colorLerp = StartCoroutine(ColorLerp());
		// Re-enables the touch area each time this text is enabled.
		touchArea.SetActive(true);
    }

	public void StartDisapper()
	{
		// Stops the pulse first so that two coroutines don't write the text color at once.
		StopCoroutine(colorLerp);
		StartCoroutine(Disapper());
	}

	IEnumerator Disapper()
	{
		Color colorStart = Color.white;
		Color colorEnd = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
		float accumTime = 0;
		
		while (true)
		{
			accumTime += Time.deltaTime;
			Color color = Color.Lerp(colorStart, colorEnd, accumTime / disappearDuration);
			myTextMesh.color = color;
			
			if (accumTime > disappearDuration) 
			{
				Destroy (gameObject);
				break;
			}
			yield return null;
		}
		yield return null;
	}

    IEnumerator ColorLerp() 
	{

		Color colorStart = Color.white;
		Color colorEnd = new Color(Color.white.r, Color.white.g, Color.white.b, 0.4f);
		float accumTime = 0;

        while (true)
        {
			accumTime += Time.deltaTime;
			Color color = Color.Lerp(colorStart, colorEnd, accumTime / (flickeringPeriod / 2));
			myTextMesh.color = color;

			// When a half period ends, swaps the endpoints and restarts the timer; for example, a
			// 2-second period spends 1 second fading down and then 1 second back up.
			if (Mathf.Approximately(Mathf.Clamp01(accumTime / (flickeringPeriod / 2)), 1))
			{
				accumTime = 0;
				Color middle = colorStart;
				colorStart = colorEnd;
				colorEnd = middle;
			}

			yield return null;
        }
    }
}
