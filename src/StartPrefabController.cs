/*
 * Plays a one-shot effect on a spawned text. Over duration seconds it grows the character size
 * toward expectedCharSize while fading the text to transparent, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class StartPrefabController : MonoBehaviour {

    public float duration;
    public float expectedCharSize;
    
    float oriCharSize;
    TextMesh myTextMesh;
    
    // Use this for initialization
    void Start()
    {
        myTextMesh = GetComponent<TextMesh>();
        oriCharSize = myTextMesh.characterSize;
        StartCoroutine(ScaleUpAndColorLerp());
    }

    IEnumerator ScaleUpAndColorLerp() 
	{
        Color colorStart = Color.white;
        Color colorEnd = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
        float accumTime = 0;

        while (true)
        {
            accumTime += Time.deltaTime;

            Color color = Color.Lerp(colorStart, colorEnd, accumTime / duration);
            // Growth is each frame's share of the total size change. For example, going from size
            // 1 to 3 over 0.5 seconds adds 4 per second, and the clamp stops it at 3 however the
            // frames fall.
            float growth = (expectedCharSize - oriCharSize) * (Time.deltaTime / duration);

            myTextMesh.characterSize = Mathf.Clamp(myTextMesh.characterSize + growth, oriCharSize, expectedCharSize);
            myTextMesh.color = color;

            Debug.Log("start text.color: " + myTextMesh.color);
            Debug.Log("start text.size: " + myTextMesh.characterSize);

            if ((accumTime / duration) > 1)
            {
                Destroy(gameObject);
                break;
            }
            yield return null;
        }
        yield return null;
    }
}
