/*
 * Turns the object every frame so it faces m_Camera's view plane.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;

	void Update() {
		transform.LookAt (transform.position + m_Camera.transform.rotation * Vector3.back,
			m_Camera.transform.rotation * Vector3.up);
	}
}
