/*
 * Advances the particle system each frame by real elapsed time rather than scaled time, so it
 * keeps animating while timeScale is 0.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {

	
	double lastTime;
	ParticleSystem particle;
	
	public ParticaleAnimator () {
	}
	void Awake () {
		particle = GetComponent<ParticleSystem> ();
	}
	void Start () {
		lastTime = Time.realtimeSinceStartup;		
	}
	// Update is called once per frame
	void Update () {
		float elapsed = Time.realtimeSinceStartup - (float)lastTime;
		particle.Simulate (elapsed, true, false);
		lastTime = Time.realtimeSinceStartup;
	}
}
