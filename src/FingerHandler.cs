/*
 * Moves this object forward along Z by displacement over duration, then acts on fingerState:
 * Normal pauses, SlideRight or SlideLeft slide along X, and Hold follows touchPoint for
 * holdDuration. After that, the child sprite fades to transparent over duration and the object is
 * destroyed. Start launches the Loop coroutine, which advances one step per frame through the
 * integer state (0 approach, 1 action, 99 fade). The displacement field is doubled during the run,
 * so it does not keep its Inspector value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerHandler : MonoBehaviour {

    /// <summary>
    /// Seconds for the approach, each slide and the fade. Every per-frame step divides by it.
    /// </summary>
    public float duration;
    public float displacement;
    public float holdDuration;

    public enum FingerState {
        Normal = 0,
        SlideRight = 1,
        SlideLeft = 2,
        Hold = 3
    }

    public FingerState fingerState;

    public GameObject touchPoint;

    // Use this for initialization
    void Start () {
        StartCoroutine(Loop());
    }

    IEnumerator Loop () {

        // local variables
        int state = 0;
        float oriPosZ = transform.position.z;
        float oriPosX = transform.position.x;
        float accumTime = 0.0f;
        // A SpriteRenderer must exist on this object or a child. colorEnd keeps its RGB and sets
        // alpha to 0 for the fade.
        SpriteRenderer rend = gameObject.GetComponentInChildren<SpriteRenderer>();
        Color colorStart = rend.color;
        Color colorEnd = new Color(colorStart.r, colorStart.g, colorStart.b, 0.0f);

        while (true) {
            switch (state) {
                // finger handler moves toward touch point
                case 0:
                    // Speed is displacement/duration per second. For example, displacement 1,
                    // duration 0.5 and deltaTime 0.02 give 0.04 per frame, about 25 frames in all.
                    // The clamp stops the last step at the exact end, so Approximately can match
                    // it.
                    float newPosZ = transform.position.z + displacement * (Time.deltaTime / duration);
                    newPosZ = Mathf.Clamp(newPosZ, oriPosZ, oriPosZ + displacement);
                    transform.position = new Vector3(transform.position.x, transform.position.y, newPosZ);
                    // if normal
                    if (Mathf.Approximately(newPosZ, oriPosZ + displacement)) {
                        if (fingerState == FingerState.Normal) {
                            // Normal waits two thirds of duration before fading.
                            yield return new WaitForSeconds(duration * 2.0f / 3.0f);
                            state = 99;
                        } 
                        // if slide
                        else if (fingerState == FingerState.SlideRight || fingerState == FingerState.SlideLeft || fingerState == FingerState.Hold) {
                            // Doubling the field makes the slide twice the approach distance, for
                            // example 1 becomes 2.
                            displacement *= 2.0f;
                            state++;
                        }
                    }
                    break;
                case 1:
                    // if right, slide right
                    if (fingerState == FingerState.SlideRight) {
                        float newPosX = transform.position.x + displacement * (Time.deltaTime / duration);
                        newPosX = Mathf.Clamp(newPosX, oriPosX, oriPosX + displacement);
                        transform.position = new Vector3(newPosX, transform.position.y, transform.position.z);
                        if (Mathf.Approximately(newPosX, oriPosX + displacement)) {
                            state = 99;
                        }
                    // if left, slide left
                    } else if (fingerState == FingerState.SlideLeft) {
                        float newPosX = transform.position.x - displacement * (Time.deltaTime / duration);
                        newPosX = Mathf.Clamp(newPosX, oriPosX - displacement, oriPosX);
                        transform.position = new Vector3(newPosX, transform.position.y, transform.position.z);
                        if (Mathf.Approximately(newPosX, oriPosX - displacement)) {
                            state = 99;
                        }
                    // if hold, increase accumTime
                    } else if (fingerState == FingerState.Hold) {
                        accumTime += Time.deltaTime;
                        // touchPoint must be assigned for Hold. The object snaps to it each frame
                        // with a fixed offset.
                        transform.position = new Vector3(touchPoint.transform.position.x, touchPoint.transform.position.y+0.1f, touchPoint.transform.position.z-0.6f);
                        Debug.Log("FingerHandler: " + accumTime + " " + holdDuration);
                        Debug.Log("FingerHandler: " + transform.position);
                        if (accumTime > (holdDuration)) {
                            // The reset lets the fade count from zero. The other paths reach 99
                            // with accumTime still 0.
                            accumTime = 0.0f;
                            state = 99;
                        }
                    }
                    break;
                /// fadeout
                case 99:
                    accumTime += Time.deltaTime;
                    // Lerp's t is accumTime/duration, so alpha falls linearly, for example to half
                    // at duration/2.
                    Color color = Color.Lerp(colorStart,colorEnd,(accumTime/duration));
                    rend.color = color;
                    if (accumTime/duration >= 1.0f) {
                        Destroy(gameObject);
                    }
                    break;
            }
            yield return null;
        }
    }
}
