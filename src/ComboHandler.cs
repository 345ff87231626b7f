/*
 * Shows the running combo from tempCombo as a TextMesh once it reaches 2, and clears the text
 * below that. Each new value pops the characters to enlargedSize, which the Resize coroutine
 * shrinks back to the start size. It also records the peak in maxCombo and may spawn a milestone
 * banner. Reset returns the counter to zero and hides the child label.
 */
using UnityEngine;
using System.Collections;

public class ComboHandler : MonoBehaviour {

	int combo;
	public int tempCombo;
	public int maxCombo;
	public float enlargedSize;
	public float disappearingTime;
	float oriSize;

	TextMesh myTextMesh;

	public GameObject childText;
	public GameObject BigCombo;

	// Use this for initialization
	void Start () 
	{
		myTextMesh = GetComponent<TextMesh> ();
		oriSize = myTextMesh.characterSize;
		combo = 0;

		tempCombo = 0;
		maxCombo = 0;

		StartCoroutine (Resize ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(tempCombo >= 2)
		{
			// Compares against the last shown value so the pop, banner and text update happen once
			// per change, not every frame.
			if(tempCombo != combo)
			{
				//issue an extended combo event if we applicable
				if(tempCombo >= 50 && combo < 50)
				{
					GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
					go.GetComponent<BigComboHandler>().combo = "50";
				}
				else if(tempCombo >= 100 && combo < 100)
				{
					GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
					go.GetComponent<BigComboHandler>().combo = "100";
				}
                else if (tempCombo >= 200 && combo < 200)
                {
                    GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
                    go.GetComponent<BigComboHandler>().combo = "200";
                }
                else if (tempCombo >= 300 && combo < 300)
                {
                    GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
                    go.GetComponent<BigComboHandler>().combo = "300";
                }
                else if (tempCombo >= 400 && combo < 400)
                {
                    GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
                    go.GetComponent<BigComboHandler>().combo = "400";
                }
                else if (tempCombo >= 500 && combo < 500)
                {
                    GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
                    go.GetComponent<BigComboHandler>().combo = "500";
                }
                else if (tempCombo >= 600 && combo < 600)
                {
                    GameObject go = Instantiate(BigCombo, new Vector3(0.5f, 0.5f, 0.0f), Quaternion.identity); 
                    go.GetComponent<BigComboHandler>().combo = "600";
                }

				myTextMesh.characterSize = enlargedSize;
				combo = tempCombo;

				if(tempCombo > maxCombo)
				{
					maxCombo = tempCombo;
				}
				
				myTextMesh.text = combo.ToString()+"\n";

			}

			childText.gameObject.SetActive(true);

		}
		else
		{
			myTextMesh.text = string.Empty;	
		}

	}
	

	public void Reset()
	{
		tempCombo = 0;
		combo = 0;
		childText.gameObject.SetActive (false);
		myTextMesh.text = string.Empty; 
	}
	
	/// <summary>
	/// Runs every frame for as long as the component lives, so each new pop is picked up without
	/// restarting it.
	/// </summary>
	IEnumerator Resize()
	{
		while(true)
		{
			if(myTextMesh.characterSize > oriSize)
			{
				// Shrinks at a constant rate so a full pop lasts disappearingTime, e.g. sizes 0.2
				// to 0.1 over 0.5 s drop 0.2 per second.
				float factor = Time.deltaTime / disappearingTime * (enlargedSize - oriSize);
				myTextMesh.characterSize -= factor;
				
				if(myTextMesh.characterSize < oriSize)
				{
					myTextMesh.characterSize = oriSize;
				}
			}
			
			yield return null;
		}
	}
}
