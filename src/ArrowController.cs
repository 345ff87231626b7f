using UnityEngine;

/// <summary>
/// Grows and fades the arrow over duration while it sways sideways; after six sways it fades out
/// and destroys itself.
/// </summary>
public class ArrowController : MonoBehaviour {

	//The final scale we want this arrow to have
	public float targetedScale;

	//The duration we want this arrow to enlarge from init scale to final scale
	public float duration;

	//The target ending alpha
	public float targetedAlpha;

	public float targetedDisplacement;
	float initialAlpha;

	//initial arrow scale
	float initialScale;

	float accumTime; 
	float swayAccumTime;


	//The difference of scale between initial scale and targeted scale
	float scaleDiff;

	//The difference of between intial alpha and targeted alpha
	float alphaDiff;

	float oriPosX;
	SpriteRenderer renderer;

	int count;


	// Use this for initialization
	void Start () 
	{
		renderer = GetComponentInChildren<SpriteRenderer>();

		initialScale = transform.localScale.x;
		initialAlpha = renderer.color.a;
		scaleDiff = targetedScale - initialScale;
		alphaDiff = targetedAlpha - initialAlpha;

		oriPosX = transform.position.x;
	}


	// Update is called once per frame
	void Update () 
	{
		// Six half-sways of duration/4 each, so the sway phase lasts 1.5 times duration while
		// growth finishes at duration.
		if(count != 6)
		{
			accumTime += Time.deltaTime;
			float factor = Mathf.Clamp01(accumTime / duration);

			//Increment scale per update
			float scale = initialScale + scaleDiff * factor;
			Mathf.Clamp(scale, initialScale, targetedScale);
			Vector3 scaleVec = new Vector3(scale, 0f, scale);
			transform.localScale = scaleVec;

			//Increment alpha per update
			float a = initialAlpha + alphaDiff * factor;
			Mathf.Clamp(a, initialAlpha, targetedAlpha);

			renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, a);

			swayAccumTime += Time.deltaTime;
			float factorForDisplacement = Mathf.Clamp01(swayAccumTime / (duration / 4f));

			// Moves a fixed share per frame, clamped so one half-sway ends on targetedDisplacement,
			// e.g. duration 2 gives 0.5 s per half.
			float posX = transform.position.x + Time.deltaTime / (duration / 4f) * targetedDisplacement;

			if(targetedDisplacement > 0)
			{
				posX = Mathf.Clamp(posX, oriPosX, oriPosX + targetedDisplacement);
			}
			else
			{
				posX = Mathf.Clamp(posX, oriPosX + targetedDisplacement, oriPosX);
			}

			transform.position = new Vector3(posX, transform.position.y, transform.position.z);


			// Each half-sway reverses direction and restarts from the current x, giving a
			// back-and-forth motion.
			if(Mathf.Approximately(factorForDisplacement, 1.0f))
			{	
				count++;
				swayAccumTime = 0f;
				targetedDisplacement *= -1;
				oriPosX = transform.position.x;

				if(count == 6)
				{
					// From here alphaDiff holds the end alpha, so the fade-out takes duration/2
					// from that value down to 0.
					alphaDiff = targetedAlpha;
				}
			}
		}
		else
		{
			float factor = Time.deltaTime / (duration / 2f);
			float alpha = renderer.color.a - alphaDiff * factor;
			// Capping at alphaDiff keeps alpha at or below the level reached by the end of the
			// growth phase.
			alpha = Mathf.Clamp(alpha, 0.0f, alphaDiff);
			renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, alpha);

			if(Mathf.Approximately(alpha, 0.0f))
			{
				Destroy(gameObject);
			}

		}
	
	}
}
