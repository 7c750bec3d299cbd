using UnityEngine;

/// <summary>
/// While enabled, shakes its object smoothly around where it was; disabling puts it back.
/// </summary>
public class SmoothShake : MonoBehaviour {

	public float	amount = 5.0f;
	public float	speed = 30.0f;
	private Vector3	origin;

	void OnEnable () {
		origin = transform.localPosition;
	}

	void Update () {
		float t = Time.time * speed;
		transform.localPosition = origin + new Vector3(Mathf.Sin(t), Mathf.Sin(t * 1.3f + 1), 0) * amount;
	}

	void OnDisable () {
		transform.localPosition = origin;
	}
}
