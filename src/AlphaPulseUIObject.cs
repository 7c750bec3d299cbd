/*
 * Pulses the opacity of whichever Text, Image, RawImage or CanvasGroup is on the same object,
 * sweeping alpha from alphaMin up to alphaMax and back once every two pulseDurations. Because it
 * runs on the global Time.time, every instance pulses in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AlphaPulseUIObject : MonoBehaviour {

	private Text myText;
	public float alphaMin = 0.2f;
	public float alphaMax = 1.0f;
	public float pulseDuration = 1.0f;

	private Image myImage;
	private RawImage myRawImage;
	private CanvasGroup myCanvasGroup;

	private float t;

	// Use this for initialization
	void Start () {
		myText 	= GetComponent<Text>();
		myImage 	= GetComponent<Image>();
		myRawImage 	= GetComponent<RawImage>();
		myCanvasGroup = GetComponent<CanvasGroup>();
	}
	
	// Update is called once per frame
	void Update () {
		// PingPong makes a triangle wave. With pulseDuration 1 at time 1.5 it returns 0.5, so t is
		// 0.5 and, with the default limits, alpha is 0.6.
		t = Mathf.PingPong (Time.time, pulseDuration) / pulseDuration;
		float alpha = Mathf.Lerp (alphaMin, alphaMax, t);
		if (myText) {
			myText.color = new Color(myText.color.r, myText.color.g, myText.color.b, alpha);
		}
		if (myImage) {
			myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, alpha);
		}
		if (myRawImage) {
			myRawImage.color = new Color(myRawImage.color.r, myRawImage.color.g, myRawImage.color.b, alpha);
		}
		if (myCanvasGroup) {
			myCanvasGroup.alpha = alpha;
		}
	}

}
