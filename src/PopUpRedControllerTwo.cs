/*
 * Runs a tap-type note that works like the red tap note but adds a guiding arrow and a flicker.
 * Start spawns the arrow and passes it durationTime, so setDuration has to be called before Start
 * runs. Two coroutines start in Start: Flickering pulses the tint while state is below 2, and
 * check polls touches and grades taps by the note's current scale. Update grows the note to full
 * size, times out into a MISS, and fades it after BAD or MISS. The arrow clone is destroyed on
 * each of the four outcomes.
 */
using UnityEngine;
using System.Collections;

public class PopUpRedControllerTwo : MonoBehaviour
{
    private int state;
    private float accumTime;
    private Color colorStart;
    private Color colorEnd;
    private Color colorEndTwo;
    private Renderer[] rend;
    public float expectedScale;
    private float durationTime;
    private float previousTime;
    public GameObject popUpExplosion;
    public GameObject arrow;
    public GameObject text;
    private Camera cam;
    /// <summary>
    /// Alpha of the material as first loaded. Flickering starts its brightness from this value.
    /// </summary>
    private float initialGamma;
    /// <summary>
    /// The note's own spawned arrow. Every outcome destroys it so it does not outlive the note.
    /// </summary>
    private GameObject arrowClone;
    public bool isTutorial;

    void Start()
    {
        cam = Camera.main;
        rend = GetComponentsInChildren<Renderer>();
        initialGamma = rend[0].material.GetColor ("_TintColor").a;
        // A fixed red tint rather than the material's own colour; the fade-out runs from this
        // colour down to zero alpha.
        colorStart = new Color (1f, 0f, 0f, 0.49f);
        colorEnd = new Color(colorStart.r, colorStart.g, colorStart.b, 0.0f);

        Vector3 pos = new Vector3 (transform.position.x-0.2f, 1f, transform.position.z);
        arrowClone = Instantiate (arrow, pos, Quaternion.identity);
        arrowClone.GetComponent<ArrowController> ().duration = durationTime;
        // The arrow's target values are derived from this note's expectedScale and durationTime at
        // spawn; changes made later are not passed on.
        arrowClone.GetComponent<ArrowController> ().targetedScale = expectedScale * 0.05f;
        arrowClone.GetComponent<ArrowController> ().targetedDisplacement = -0.3f;
        StartCoroutine (Flickering()); 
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
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void CheckOnTouch()
    {
        int count = Input.touchCount;

        for (int i = 0; i < count; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector3 p = cam.ScreenToWorldPoint(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0f));
                p.y = 0;

                if (GetComponent<Collider>().bounds.Contains(p))
                {
                    bool isBlue = isTutorial ? GameObject.FindGameObjectWithTag("GameController").GetComponent<TutorialController>().isBlue :
                        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().isBlue;

                    // For example, with expectedScale 3, a tap below z 2.2 is BAD, below 2.7 is
                    // GREAT, and 2.7 or more is PERFECT. Any tap while isBlue is set is BAD.
                    if (transform.localScale.z < 1+0.6f*(expectedScale-1) || isBlue)
                    {
                        text.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - transform.localScale.z / 2f);
                        text.GetComponent<TextMesh>().text = "BAD";
                        text.GetComponent<TextMesh>().color = new Color(0.64f, 0.07f, 0.90f);
                        text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                        GameObject clone = Instantiate(text, text.transform.position, text.transform.rotation);
                        clone.GetComponent<TextHandler>().setDuration(durationTime);
                        // Copies the alpha shown at this moment, so the fade in state 2 starts
                        // from the current flicker brightness instead of jumping.
                        colorStart.a = rend[0].material.GetColor("_TintColor").a;
                        GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().Reset();
                        accumTime = 0;
                        // Setting state 2 also ends the Flickering loop, which would otherwise
                        // keep overwriting the fading tint.
                        state = 2;
                        Destroy (arrowClone.gameObject);
                    }
                    else if (state < 2)
                    {
                        // At full size, a tap is PERFECT only within the first third of
                        // durationTime in state 1; after that it is GREAT.
                        if (transform.localScale.z < 1+0.85f*(expectedScale-1) || (transform.localScale.z == expectedScale && accumTime > durationTime / 3f))
                        {
                            text.GetComponent<TextMesh>().text = "GREAT";
                            text.GetComponent<TextMesh>().color = new Color(0.60f, 0.97f, 0.1f);
                            text.GetComponent<TextMesh>().characterSize = expectedScale / 3.5f * (2f / 5f);
                            GameObject clone = Instantiate(text, transform.position, text.transform.rotation);
                            clone.GetComponent<TextHandler>().setDuration(durationTime);
                            GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreHandler>().score += 100;
                            GameObject.FindGameObjectWithTag("Combo").GetComponent<ComboHandler>().tempCombo += 1;
                            Destroy (arrowClone.gameObject);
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
                            Destroy (arrowClone.gameObject);
                        }
                        Vector3 aux = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.15f);
                        Instantiate(popUpExplosion, aux, transform.rotation);
                        rend[0].material.color = Color.clear;
                        Destroy(gameObject);
                    }
                    // Only the first touch that hits the note is graded on each poll.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Flips between colorStart and a dimmer copy at 1/2.5 of its alpha every quarter of
    /// durationTime. Meanwhile a brightness factor rises from initialGamma / colorStart.a up to 1
    /// over durationTime. For example, with initialGamma 0.2, halfway through gives (0.2 + 0.29 ×
    /// 0.5) / 0.49 ≈ 0.70 times the pulsing alpha.
    /// </summary>
    private IEnumerator Flickering(){
        float accumTimeF = 0f;
        float minimumGama = initialGamma;
        float accumTimeTotal = 0f;
        // Color is a struct, so start and end are copies; changing colorStart later does not move
        // the pulse endpoints.
        Color start = colorStart;
        Color end = new Color (colorStart.r, colorStart.g, colorStart.b, colorStart.a/2.5f);
        while (state < 2) {
            accumTimeF += Time.deltaTime;
            accumTimeTotal += Time.deltaTime;
            Color colorPart = Color.Lerp (start, end, accumTimeF / (durationTime / 4f));
            float gammaFactor = Mathf.Clamp01 (accumTimeTotal / durationTime);
            gammaFactor = minimumGama + (colorStart.a - minimumGama) * gammaFactor;
            gammaFactor /= colorStart.a;
            colorPart.a = colorPart.a * gammaFactor;
            rend [0].material.SetColor ("_TintColor", colorPart);
            // Swapping the endpoints and restarting the timer makes the next quarter run back the
            // other way, which produces a ping-pong.
            if (accumTimeF >= durationTime / 4){
                Color aux = end;
                end = start;
                start = aux;
                accumTimeF = 0f;
            }
            // Yields so that each step covers one frame. The loop ends as soon as a grade or MISS
            // pushes state to 2 or higher.
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case 0:
                {
                    float dtScale = Time.deltaTime / durationTime;
                    // The note grows by (expectedScale − 1) per durationTime, so from scale 1 it
                    // reaches full size in durationTime; the clamp lets the equality test succeed.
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
                    // The wait window is half of durationTime; when it runs out the arrow is
                    // removed and a MISS is recorded.
                    if (accumTime > durationTime / 2)
                    {
                        accumTime = 0;
                        Destroy (arrowClone);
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
                    // For a MISS, colorStart still has alpha 0.49; for a BAD, it holds the alpha
                    // captured at the tap.
                    Color a = Color.Lerp(colorStart, colorEnd, accumTime / durationTime);
                    rend[0].material.SetColor("_TintColor", a);
                    if (accumTime / durationTime > 1)
                    {
                        Destroy(gameObject);
                        state++;
                    }
                    break;
                }
        }
    }
}
