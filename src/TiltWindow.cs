/*
 * Tilts the object a few degrees toward the mouse, relative to its starting rotation.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{
    private Transform mTrans;
    private Quaternion mStart;
    private Vector2 mRot = Vector2.zero;
    public Vector2 range = new Vector2(5f, 3f);

    // Use this for initialization
    void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mp = Input.mousePosition;
        float px = Screen.width * 0.5f;
        float py = Screen.height * 0.5f;
        // Mouse offset from screen centre, scaled to -1..1 on each axis.
        float x = Mathf.Clamp((mp.x - px) / px, -1f, 1f);
        float y = Mathf.Clamp((mp.y - py) / py, -1f, 1f);
        // Eases toward the target so the tilt lags the cursor.
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);
        // Vertical offset pitches (negated), horizontal offset yaws, each up to range degrees.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
