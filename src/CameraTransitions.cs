using UnityEngine;

/// <summary>
/// Knows the room the player is in or going to; while active and given a custom target, moves and
/// turns the main camera toward it at the custom speeds.
/// </summary>
public class CameraTransitions : MonoBehaviour {

	public Rooms		targetRoom;
	public bool			IsActive = true;
	public Transform	customCameraTarget;
	public float		customMoveSpeed = -1;
	public float		customRotationSpeed = -1;

	public Rooms GetTargetRoom () {
		return targetRoom;
	}

	void Update () {
		if (!IsActive || !customCameraTarget) {
			return;
		}
		Transform cameraTransform = Camera.main.transform;
		cameraTransform.position = Vector3.Lerp(cameraTransform.position, customCameraTarget.position, customMoveSpeed * Time.deltaTime);
		cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, customCameraTarget.rotation, customRotationSpeed * Time.deltaTime);
	}
}
