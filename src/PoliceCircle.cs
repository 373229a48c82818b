/*
 * Animates a pulsing ring, where a curve value sampled from a timer scales the object by up to
 * four times that value and fades its alpha.
 */
using UnityEngine;

public class PoliceCircle : MonoBehaviour {

	public AnimationCurve animCurve;
	public float animSpeed = 1;
	float timer;
	float animationValue;
	Vector3 scale = new Vector3(0, 0, 0);

	void Start()
	{
		// The random start of 0 to 1 seconds puts separate copies out of step.
		timer = Random.Range(0f, 1f);
	}

	void Update ()
	{
		animationValue = animCurve.Evaluate(timer*animSpeed);
		scale = new Vector3(animationValue*4, animationValue*4, animationValue*4);
		transform.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1-animationValue);
		transform.localScale = scale;
		timer += Time.deltaTime;
	}
}
