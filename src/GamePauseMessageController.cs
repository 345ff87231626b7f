/*
 * Animates a confirmation panel by scaling its RectTransform along x only, timed with
 * Time.realtimeSinceStartup so it still runs when Time.timeScale is zero. Enabling the object
 * waits half of delay, grows the panel to full width, then shows the buttons and label with the
 * title, confirm and cancel texts. StartScaleDown hides the controls and shrinks the panel to
 * 0.05. Depending on the label passed in, it then regrows with fixed quit or retry wording,
 * regrows with the original texts, or deactivates the object. scaleDowned records whether the last
 * finished animation was a shrink.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePauseMessageController : MonoBehaviour
{
    public Button resume;
    public Button quit;
    public Button retry;
    public Text label;
    public float delay;
    public float duration;
    public bool scaleDowned;
    public string title;
    public string confirm;
    public string cancel;

    void OnEnable()
    {
        // Turns each "NL+" marker into a line break; after the first enable none remain, so later
        // enables leave the title unchanged.
        title = title.Replace("NL+", "\n");
        StartCoroutine(ScaleUp());
    }

    IEnumerator ScaleUp()
    {
        float start = Time.realtimeSinceStartup;
        // Waits half of delay before growing, while ScaleDown waits the full delay.
        while (Time.realtimeSinceStartup < start + delay/2)
        yield return null;

        bool exit = false;
        float previousTimeStamp = Time.realtimeSinceStartup;

        while(!exit)
        {
            // Fraction of duration that passed since the last frame; times 0.95 (the span from
            // 0.05 to 1), so growing from 0.05 takes about duration seconds, e.g. duration 0.5 and
            // 0.02 s frames add 0.038 per frame, about 25 frames.
            float factor = (Time.realtimeSinceStartup - previousTimeStamp) / duration;
            float size = GetComponent<RectTransform>().localScale.x;

            size += factor * 0.95f;

            // Clamping lands size exactly on 1 so the Approximately check below ends the loop.
            if (size > 1f)
                size = 1f;

            GetComponent<RectTransform>().localScale = new Vector3(size, 1f, 1f);

            // Controls appear only once the panel is full width.
            if (Mathf.Approximately(size, 1f))
            {
                resume.gameObject.SetActive(true);
                quit.gameObject.SetActive(true);
                label.gameObject.SetActive(true);
                // retry is optional and only this variant shows it.
                if (retry != null)
                    retry.gameObject.SetActive(true);

                resume.GetComponentInChildren<Text>().text = confirm;
                quit.GetComponentInChildren<Text>().text = cancel;
                label.GetComponent<Text>().text = title;

                scaleDowned = false;
                exit = true;
            }

            previousTimeStamp = Time.realtimeSinceStartup;
            yield return null;
        }
    }

    /// <summary>
    /// Same animation as ScaleUp but with fixed retry wording, and it leaves the retry button
    /// hidden.
    /// </summary>
    IEnumerator ScaleUpToRetry()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + delay / 2)
            yield return null;

        bool exit = false;
        float previousTimeStamp = Time.realtimeSinceStartup;

        while (!exit)
        {
            float factor = (Time.realtimeSinceStartup - previousTimeStamp) / duration;
            float size = GetComponent<RectTransform>().localScale.x;

            size += factor * 0.95f;

            if (size > 1f)
                size = 1f;

            GetComponent<RectTransform>().localScale = new Vector3(size, 1f, 1f);

            if (Mathf.Approximately(size, 1f))
            {
                resume.gameObject.SetActive(true);
                quit.gameObject.SetActive(true);
                label.gameObject.SetActive(true);

                resume.GetComponentInChildren<Text>().text = "OK";
                quit.GetComponentInChildren<Text>().text = "Cancel";
                label.GetComponent<Text>().text = "Are you sure you want to retry?";

                scaleDowned = false;
                exit = true;
            }

            previousTimeStamp = Time.realtimeSinceStartup;
            yield return null;
        }
    }

    /// <summary>
    /// Same animation as ScaleUp but with fixed quit wording; the retry button stays hidden.
    /// </summary>
    IEnumerator ScaleUpToQuit()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + delay / 2)
            yield return null;

        bool exit = false;
        float previousTimeStamp = Time.realtimeSinceStartup;

        while (!exit)
        {
            float factor = (Time.realtimeSinceStartup - previousTimeStamp) / duration;
            float size = GetComponent<RectTransform>().localScale.x;

            size += factor * 0.95f;

            if (size > 1f)
                size = 1f;

            GetComponent<RectTransform>().localScale = new Vector3(size, 1f, 1f);

            if (Mathf.Approximately(size, 1f))
            {
                resume.gameObject.SetActive(true);
                quit.gameObject.SetActive(true);
                label.gameObject.SetActive(true);

                resume.GetComponentInChildren<Text>().text = "OK";
                quit.GetComponentInChildren<Text>().text = "Cancel";
                label.GetComponent<Text>().text = "Are you sure you want to quit?";

                scaleDowned = false;
                exit = true;
            }

            previousTimeStamp = Time.realtimeSinceStartup;
            yield return null;
        }
    }

    public void StartScaleDown(string btnLabel)
    {
        StartCoroutine(ScaleDown(btnLabel));
    }

    public void StartScaleDown()
    {
        // The string "null" matches none of the labels ScaleDown checks, so the panel ends up
        // deactivated.
        StartCoroutine(ScaleDown("null"));
    }

    IEnumerator ScaleDown(string BtnLabel)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + delay)
            yield return null;

        // Controls are hidden before the shrink starts so they are not seen squashed.
        resume.gameObject.SetActive(false);
        quit.gameObject.SetActive(false);
        label.gameObject.SetActive(false);

        if (retry != null)
            retry.gameObject.SetActive(false);

        bool exit = false;
        float previousTimeStamp = Time.realtimeSinceStartup;

        while(!exit)
        {
            float factor = (Time.realtimeSinceStartup - previousTimeStamp) / duration;
            float size = GetComponent<RectTransform>().localScale.x;

            size -= factor * 0.95f;

            // Clamping to 0.05 lets the Approximately check below end the loop.
            if (size < .05f)
                size = 0.05f;

            GetComponent<RectTransform>().localScale = new Vector3(size, 1f, 1f);

            if(Mathf.Approximately(size, 0.05f))
            {
                exit = true;
                scaleDowned = true;
                // The exact, case-sensitive label picks what follows: "Cancel" restores the
                // original texts, "Quit" and "Retry" ask for confirmation, anything else closes.
                if (BtnLabel.Equals("Cancel"))
                {
                    StartCoroutine(ScaleUp());
                }
                else if (BtnLabel.Equals("Quit"))
                {
                    StartCoroutine(ScaleUpToQuit());
                }
                else if (BtnLabel.Equals("Retry"))
                {
                    StartCoroutine(ScaleUpToRetry());
                }
                else
                {
                    // Deactivating means the next activation runs OnEnable and ScaleUp again.
                    gameObject.SetActive(false);
                }
            }

            previousTimeStamp = Time.realtimeSinceStartup;
            yield return null;
        }
    }
}
