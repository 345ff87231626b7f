/*
 * Runs a tap-type note. It tints and grows from scale 1 to expectedScale over durationTime, waits
 * half that time, and then counts a MISS unless it was tapped. A coroutine polls touches every
 * 0.01 s while state is below 2 and grades a tap by how far the note has grown. durationTime comes
 * only from setDuration and divides every timing, so it needs a positive value before frames run.
 * Update animates even when the game is not in the resume state; touch checks happen only in
 * resume.
 */
using UnityEngine;
using System.Collections;

public class PopUpRedController : MonoBehaviour
{
    /// <summary>
    /// 0 means growing, 1 means waiting at full size, 2 means fading after BAD or MISS, and 3 means
    /// destroyed.
    /// </summary>
    private int state;
    private float accumTime;
    private Color colorStart;
    private Color colorEnd;
    /// <summary>
    /// Target tint for the grow-in. A BAD tap overwrites it with the current tint, so the fade-out
    /// starts from whatever colour is on screen.
    /// </summary>
    private Color colorEndTwo;
    private Renderer[] rend;
    public float expectedScale;
    private float durationTime;
    private float previousTime;
    public GameObject popUpExplosion;
    public GameObject text;
    private Camera cam;
    public bool isTutorial;

    void Start()
    {
        cam = Camera.main;
        rend = GetComponentsInChildren<Renderer>();
        colorStart = rend[0].material.GetColor("_TintColor");
        // The same colour at zero alpha; this is the fade-out target.
        colorEnd = new Color(colorStart.r, colorStart.g, colorStart.b, 0.0f);
        colorEndTwo = new Color(1f, 0f, 0f, 0.490f);
        StartCoroutine(check());
    }

    public void setDuration(float time)
    {
        durationTime = time;
    }

    private IEnumerator check()
    {
        while (true)
        {
            if (state < 2 && GameStateHandler.state == GameStateHandler.State.resume)
            {
                CheckOnTouch();
            }
            // Polling only happens while state is below 2, so taps are ignored once the note is
            // fading.
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void CheckOnTouch()
    {
        int count = Input.touchCount;

        for (int i = 0; i < count; ++i)
        {
            // Only a touch that begins on this poll counts. Holding a finger down or sliding one
            // across the note does nothing.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector3 p = cam.ScreenToWorldPoint(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0f));
                p.y = 0;

                if (GetComponent<Collider>().bounds.Contains(p))
                {
                    bool isBlue = isTutorial ? GameObject.FindGameObjectWithTag("GameController").GetComponent<TutorialController>().isBlue :
                        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().isBlue;

                    // For example, with expectedScale 3, a tap below z 2.2 is BAD, below 2.7 is
                    // GREAT, and from 2.7 up to 3 is PERFECT. Any tap while the controller's
                    // isBlue is set is BAD.
                    if (transform.localScale.z < 1+0.6f*(expectedScale-1) || isBlue)
                    {
                        text.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - transform.localScale.z / 2f);
                        text.GetComponent<TextMesh>().text = "BAD";
                        text.GetComponent<TextMesh>().color = new Color(0.64f, 0.07f, 0.90f);
                        text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                        GameObject clone = Instantiate(text, text.transform.position, text.transform.rotation);
                        clone.GetComponent<TextHandler>().setDuration(durationTime);
                        colorEndTwo = rend[0].material.GetColor("_TintColor");
                        GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
                        accumTime = 0;
                        state = 2;
                    }
                    else if (state < 2)
                    {
                        // At full size, a tap is PERFECT only during the first third of
                        // durationTime in state 1; after that it drops to GREAT.
                        if (transform.localScale.z < 1+0.85f*(expectedScale-1) || (transform.localScale.z == expectedScale && accumTime > durationTime / 3f))
                        {
                            text.GetComponent<TextMesh>().text = "GREAT";
                            text.GetComponent<TextMesh>().color = new Color(0.60f, 0.97f, 0.1f);
                            text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                            GameObject clone = Instantiate(text, transform.position, text.transform.rotation);
                            clone.GetComponent<TextHandler>().setDuration(durationTime);
                            GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 100;
                            GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo += 1;
                        }
                        else
                        {
                            text.GetComponent<TextMesh>().text = "PERFECT!";
                            text.GetComponent<TextMesh>().color = new Color(0.97f, 0.97f, 0.44f);
                            text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                            GameObject clone = Instantiate(text, transform.position, text.transform.rotation);
                            clone.GetComponent<TextHandler>().setDuration(durationTime);
                            GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 200;
                            GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo += 1;
                        }
                        Vector3 aux = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.15f);
                        Instantiate(popUpExplosion, aux, transform.rotation);
                        rend[0].material.color = Color.clear;
                        Destroy(gameObject);
                    }
                    // Stops after the first touch that hits the note, so one poll grades at most
                    // once.
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (state < 1)
        {
            // This tint runs only during the grow-in. accumTime is reset when state 1 begins, so
            // the wait timer starts from zero.
            accumTime += Time.deltaTime;
            Color a = Color.Lerp(colorStart, colorEndTwo, accumTime / durationTime);
            rend[0].material.SetColor("_TintColor", a);
        }

        switch (state)
        {
            case 0:
                {
                    float dtScale = Time.deltaTime / durationTime;
                    // The note grows by (expectedScale − 1) per durationTime, so from scale 1 it
                    // reaches expectedScale in durationTime seconds; the clamp then makes the
                    // equality below hold exactly.
                    float scale = transform.localScale.z + dtScale * (expectedScale-1);
                    if (scale > expectedScale)
                    {
                        scale = expectedScale;
                    }
                    transform.localScale = new Vector3(scale, 0.0f, scale);
                    if (scale == expectedScale)
                    {
                        accumTime = 0f;
                        state++;
                    }
                    break;
                }
            case 1:
                {
                    accumTime += Time.deltaTime;

                    // With no tap within half of durationTime after reaching full size, the note
                    // records a MISS and resets the combo.
                    if (accumTime > durationTime / 2)
                    {
                        accumTime = 0;
                        text.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - transform.localScale.z / 2f);
                        text.GetComponent<TextMesh>().text = "MISS";
                        text.GetComponent<TextMesh>().color = new Color(0.99f, 0.04f, 0.04f);
                        text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                        GameObject clone = Instantiate(text, text.transform.position, text.transform.rotation);
                        clone.GetComponent<TextHandler>().setDuration(durationTime);
                        GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
                        state++;
                    }
                    break;
                }
            case 2:
                {
                    accumTime += Time.deltaTime;
                    // The fade reuses accumTime, which both the BAD path and the MISS path reset
                    // to zero.
                    Color a = Color.Lerp(colorEndTwo, colorEnd, accumTime / durationTime);
                    rend[0].material.SetColor("_TintColor", a);
                    if (accumTime / durationTime > 1)
                    {
                        Destroy(gameObject);
                        // Moves to state 3, which no case handles, so nothing more runs this
                        // frame.
                        state++;
                    }
                    break;
                }
        }
    }
}
