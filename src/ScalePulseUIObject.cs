/*
 * Pulses a RectTransform's scale between scaleMin times minScaleFactor and scaleMax times
 * maxScaleFactor. Enabling resets both factors to 1; disabling restores the original scale and
 * restarts the cycle.
 */
using UnityEngine;

public class ScalePulseUIObject : MonoBehaviour {

	public Vector3 scaleMin = Vector3.one;
	public Vector3 scaleMax = Vector3.one;
	RectTransform myRect;
	Vector3 originalScale;
	public float pulseDuration = 1.0f;
	public float minScaleFactor = 1.0f;
	public float maxScaleFactor = 1.0f;

	private float t;
	private float p;

	// Use this for initialization
	void Start () {
		myRect = GetComponent<RectTransform> ();
		originalScale = myRect.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// t is taken from p before p advances, so the first frame after enabling shows the minimum
		// scale.
		t = Mathf.PingPong (p, pulseDuration) / pulseDuration;
		p += Time.deltaTime;
		myRect.localScale = Vector3.Lerp(scaleMin * minScaleFactor, scaleMax * maxScaleFactor, t);
	}

	void OnEnable () {
		minScaleFactor = 1.0f;
		maxScaleFactor = 1.0f;
	}

	void OnDisable () {
		if (myRect) {
			myRect.localScale = originalScale;
		}
		t = 0;
		p = 0;
	}
}
