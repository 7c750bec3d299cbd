using UnityEngine;

public class UIFollow : MonoBehaviour {
    public Transform objectToFollow;
    public RectTransform canvasRectT;
    private RectTransform myRectT;
	// Use this for initialization
	void Awake () {
        myRectT = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(UnityEngine.Camera.main, objectToFollow.position);
        // Screen points start at the bottom-left, so subtracting half the canvas size converts
        // them to offsets from a centred anchor on a canvas sized in screen pixels.
        myRectT.anchoredPosition = screenPosition - canvasRectT.sizeDelta / 2f;
	}
}
