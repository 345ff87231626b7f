using UnityEngine;

public class waveController : MonoBehaviour {

	public GameObject touch;
	public float speed;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Detaches from its parent and follows touch every frame. It spins speed degrees per
		// frame, so the spin rate depends on frame rate.
		transform.parent = null;
		transform.position = touch.transform.position;
		transform.Rotate (Vector3.up* speed);
	}
}
