using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The game controller the scares call: the end of the run, the camera, the fog, the full-screen
/// fader and the avalanche ground.
/// </summary>
public class Game : MonoBehaviour {

	public CameraTransitions	cameraTransitions;
	public BombController		bombController;
	public MonsterController	monsterController;
	public Image				fader;
	public GameObject			avalancheGround;
	/// <summary>
	/// -1 is none; while a target and a speed are set, the fog density moves to the target.
	/// </summary>
	public float customFogTarget = -1;
	public float customFogTargetSpeed = -1;
	private bool isEnd;

	public bool IsEnd {
		get {
			return isEnd;
		}
	}

	void Update () {
		if (customFogTarget > -1 && customFogTargetSpeed > -1) {
			RenderSettings.fogDensity = Mathf.MoveTowards(RenderSettings.fogDensity, customFogTarget, customFogTargetSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// The player is caught and the run ends; unless keepCamera, the camera transitions stop.
	/// </summary>
	public void Scared (bool keepCamera) {
		isEnd = true;
		if (!keepCamera) {
			FreezeCamera ();
		}
	}

	public void KillScareEnded () {
		cameraTransitions.targetRoom = Rooms.gameover;
	}

	public void FreezeCamera () {
		cameraTransitions.IsActive = false;
	}

	public void SetAvalancheGround () {
		avalancheGround.SetActive(true);
	}

	public void CameraShake (float duration, float amount, bool shakePosition, bool shakeRotation) {
		StartCoroutine(Shake (duration, amount, shakePosition, shakeRotation));
	}

	/// <summary>
	/// Each frame the last offset is taken back and a new one of up to amount (and up to amount
	/// radians of turn) is put on, so whatever else moves the camera keeps its place.
	/// </summary>
	IEnumerator Shake (float duration, float amount, bool shakePosition, bool shakeRotation) {
		Transform cameraTransform = Camera.main.transform;
		Vector3 offset = Vector3.zero;
		Quaternion turn = Quaternion.identity;
		for (float t = 0; ; t += Time.deltaTime) {
			cameraTransform.localPosition -= offset;
			cameraTransform.localRotation = cameraTransform.localRotation * Quaternion.Inverse(turn);
			if (t >= duration) {
				yield break;
			}
			offset = shakePosition ? Jitter(amount) : Vector3.zero;
			Vector3 angles = shakeRotation ? Jitter(amount / Mathf.Deg2Rad) : Vector3.zero;
			turn = Quaternion.Euler(angles.x, angles.y, angles.z);
			cameraTransform.localPosition += offset;
			cameraTransform.localRotation = cameraTransform.localRotation * turn;
			yield return 0;
		}
	}

	Vector3 Jitter (float amount) {
		return new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), Random.Range(-amount, amount));
	}

	/// <summary>
	/// After delay, fades the full-screen fader in (on) or out over time seconds.
	/// </summary>
	public void SetFader (bool on, float time, float delay) {
		StartCoroutine(Fade (on, time, delay));
	}

	IEnumerator Fade (bool on, float time, float delay) {
		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}
		fader.enabled = true;
		Color start = fader.color;
		Color target = new Color(start.r, start.g, start.b, on ? 1 : 0);
		float t = 0;
		while (t < 1) {
			t += Time.deltaTime / time;
			fader.color = Color.Lerp(start, target, t);
			yield return 0;
		}
		fader.enabled = on;
	}
}
