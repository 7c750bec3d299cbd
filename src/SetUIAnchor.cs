/*
 * Reparents this RectTransform directly under the nearest Canvas above it, keeping its local
 * position, rotation and scale.
 */
using UnityEngine;

public class SetUIAnchor : MonoBehaviour {

	public UIAnchors anchor = UIAnchors.center;
	
	// Use this for initialization
	void Start () {
		RectTransform myRT = GetComponent<RectTransform>();
		Canvas myCanvas = this.GetComponentInParent<Canvas> ();
		myRT.SetParent(myCanvas.transform, false);
	}

}
