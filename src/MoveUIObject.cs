using UnityEngine;

public class MoveUIObject : MonoBehaviour {

	public Vector3 relativePos = Vector3.one;
	RectTransform myRect;
	Vector3 originalPosition;
	public float moveDuration = 1.0f;

	private float t;

	// Use this for initialization
	void Start () {
		myRect = GetComponent<RectTransform> ();
		originalPosition = myRect.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// t is not clamped, but Vector3.Lerp clamps it, so the object stops at relativePos after
		// moveDuration seconds.
		t += Time.deltaTime / moveDuration;
		myRect.localPosition = Vector3.Lerp (originalPosition, originalPosition + relativePos, t);
	}
}
