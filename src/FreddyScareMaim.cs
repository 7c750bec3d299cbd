/*
 * Runs a scripted death scare. CheckScare waits until the camera's target room is clear of
 * blockedRooms and matches availableRooms, then until the camera is close to avalancheBlock on the
 * ground plane, and drops the block. StoneHit then runs the death sequence: the camera sinks, two
 * blur images crossfade over repeated screen captures, the camera is handed to an animated rig,
 * and freddy appears with a jump sound. After scareTime the game is told the kill scare ended.
 * Several coroutines run side by side and share blurImage, captureScreen and the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FreddyScareMaim : MonoBehaviour {

	public Color		faderColor = Color.black;
	public float		fadeSpeed = 1.0f;
	public float		scareTime = 10.0f;
	public float		audioDelay;
	public float		audioJumpDelay;
	public AudioSource	myAudioAmbient;
	public AudioSource	myAudioJump;
	public AudioClip[]	myClipsJump;
	public AudioClip 	myClipMaim;
	private Game		game;
	public bool			isKillScare;
	public Transform	animatedCameraTransform;
	public Animator		animationCamera;
	public GameObject	freddy;
	public Animator		freddyAnimator;
	private Transform	cameraTransform;
	public Transform	avalancheBlock;
	public RawImage[]	blurImage;
	public Image		fader;
	public AnimationCurve faderCurve;
	public Rooms[]		blockedRooms;
	public Rooms[]		availableRooms;
	private bool		isReadyToScare;
	public float		startDelay;
	public float		fadeDelay;
	private CaptureScreen captureScreen;

	void Start () {

		game = GameObject.FindWithTag("GameController").GetComponent<Game>();
		cameraTransform = Camera.main.transform;

		// The random rotation makes the block fall and land at a different orientation each time.
		avalancheBlock.rotation = Random.rotation;
		captureScreen = cameraTransform.GetComponent<CaptureScreen>();

		StartCoroutine(CheckScare());
	
	}
	
	IEnumerator CheckScare () {

		while (true) {
			// An empty blockedRooms skips this gate. Otherwise the coroutine yields one frame at a
			// time while the target room is any listed room.
			if (blockedRooms.Length == 0) {
				break;
			}
			bool shouldWait = false;
			for (int i = 0; i < blockedRooms.Length; i++) {
				if (blockedRooms[i] == game.cameraTransitions.GetTargetRoom ()) {
					shouldWait = true;
					break;
				}
			}
			if (shouldWait) {
				yield return 0;
			} else {
				break;
			}
		}

		// Unlike the block gate, an empty availableRooms counts as ready at once. A match still
		// yields one more frame before the loop exits.
		while (!isReadyToScare) {
			if (availableRooms.Length == 0) {
				isReadyToScare = true;
				break;
			}

			for (int i = 0; i < availableRooms.Length; i++) {
				if (availableRooms[i] == game.cameraTransitions.GetTargetRoom ()) {
					isReadyToScare = true;
					break;
				}
			}
			yield return 0;
		}

		// startDelay is counted in scaled frame time, so at 60 fps a delay of 1 takes about 60
		// frames.
		float t = 0;
		if (startDelay > 0) {
			while (t < startDelay) {
				t += Time.deltaTime;	
				yield return 0;
			}
		}

		// If the game ended during the waits, the scare destroys itself instead of firing.
		if (game.IsEnd) {
			Destroy(gameObject);
			yield break;
		}

		if (isKillScare) {
			game.Scared(true);
		}

		// Both points are flattened to y 0, so only horizontal distance counts: the trap fires
		// once the camera is within 2.5 units of the block's ground spot.
		Vector3 targetPos = avalancheBlock.position;
		targetPos.y = 0;
		while (Vector3.Distance(targetPos, new Vector3(cameraTransform.position.x, 0, cameraTransform.position.z)) > 2.5f) {
			yield return 0;
		}

		game.SetAvalancheGround();
		// Lifting the block 8 units above that spot and turning off kinematic lets physics drop it
		// onto the camera, whose BoxCollider is enabled to receive it.
		avalancheBlock.position = targetPos + Vector3.up * 8;
		avalancheBlock.GetComponent<Rigidbody>().isKinematic = false;
		cameraTransform.GetComponent<BoxCollider> ().enabled = true;

	}

	/// <summary>
	/// Plays the maim clip, deactivates cameraTransitions, shakes the camera and knocks the block
	/// away. The impulse works out to (-2, 1, -8) in world space. It then eases the camera down to
	/// height 1 at its current x and z.
	/// </summary>
	public void StoneHit () {
		myAudioJump.clip = myClipMaim;
		myAudioJump.Play ();
		game.cameraTransitions.IsActive = false;
		game.CameraShake (2, 0.05f, true, false);
		avalancheBlock.GetComponent<Rigidbody>().AddForce((Vector3.forward * -8 + Vector3.up + Vector3.left * 2), ForceMode.Impulse);

		Vector3 pos = new Vector3(cameraTransform.position.x, 1, cameraTransform.position.z);

		StartCoroutine(DeathCameraUpdate (pos));

	}
	
	/// <summary>
	/// Each frame closes 15% of the remaining gap for about one second, so the camera approaches
	/// pos without necessarily reaching it.
	/// </summary>
	IEnumerator DeathCameraUpdate (Vector3 pos) {

		float t = 0;
		while (t < 1) {
			t += Time.deltaTime;
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, pos, 0.15f);
			yield return 0;
		}

		// One frame is yielded between scheduling the capture and reading capturedScreenList[0]
		// into the first blur image.
		captureScreen.SheduleCapture();
		yield return 0;
		blurImage[0].texture = captureScreen.capturedScreenList[0];
		captureScreen.SetCaptureLimit(2);
		StartCoroutine(CameraMaimUpdate ());
		if (fader) {
			StartCoroutine(FaderBlink());
		}
		StartCoroutine(AudioDelay ());

		// scareTime counts from here, while the camera, fader and audio coroutines keep running on
		// their own.
		yield return new WaitForSeconds(scareTime);
		game.KillScareEnded();

	}

	IEnumerator CameraMaimUpdate () {

		// Parenting the camera to the animated rig lets the "main" animation move it.
		// CameraAnimationUpdate meanwhile pulls its local offset and rotation toward zero.
		cameraTransform.parent = animatedCameraTransform;
		animationCamera.enabled = true;
		animationCamera.Play("main", 0, 0);
		// This is started by name because StopCoroutine with a string can only stop a coroutine
		// that was started with that string.
		StartCoroutine ("BlurAlphaUpdate");
		StartCoroutine (CameraAnimationUpdate ());
		yield return new WaitForSeconds (2);
		freddy.SetActive(true);
		Transform freddyT = freddy.transform;
		while (true) {
			// Once freddy is within 9 units of the camera, a random jump clip plays. The blur
			// crossfade then stops, and 0.2 s later the camera animation is disabled and the blur
			// fades out.
			if (Vector3.Distance(freddyT.position, cameraTransform.position) < 9) {
				myAudioJump.clip = myClipsJump[Random.Range (0, myClipsJump.Length)];
				myAudioJump.Play ();
				break;
			}
			yield return 0;
		}

		StopCoroutine ("BlurAlphaUpdate");
		yield return new WaitForSeconds (0.2f);
		animationCamera.enabled = false;
		StartCoroutine (BlurAlphaOff ());
		yield return 0;
	}

	/// <summary>
	/// Crossfades two blur images. One rises toward a target alpha while the other falls toward 0.
	/// When the rising one is within 0.02 of the target, the roles swap: a new target between 0.4
	/// and 0.6 is picked, the faded image is zeroed and another capture is scheduled. Each pass
	/// reloads both textures from up to two captured screens.
	/// </summary>
	IEnumerator BlurAlphaUpdate () {
		
		Color blurColor1 = blurImage[0].color;
		blurColor1.a = 0.0f;
		Color blurColor2 = blurImage[1].color;
		blurColor2.a = 0.0f;
		blurImage[0].color = blurColor1;
		blurImage[1].color = blurColor2;
		float targetAlpha = 0.5f;

		bool blendUp = true;

		while (true) {
			if (captureScreen.capturedScreenList.Count > 0) {
				blurImage[0].texture = captureScreen.capturedScreenList[0];
			}
			if (captureScreen.capturedScreenList.Count > 1) {
				blurImage[1].texture = captureScreen.capturedScreenList[1];
			}
			
			if (blendUp) {
				blurColor1 = blurImage[0].color;
				// The factor 0.02 closes 2% of the gap per step: from 0 toward 0.5 the first step
				// gives 0.01.
				blurColor1.a = Mathf.Lerp (blurColor1.a, targetAlpha, 0.02f);
				blurImage[0].color = blurColor1;
				blurColor2 = blurImage[1].color;
				blurColor2.a = Mathf.Lerp (blurColor2.a, 0, 0.02f);
				blurImage[1].color = blurColor2;
				if (Mathf.Abs (blurColor1.a - targetAlpha) < 0.02f) {
					targetAlpha = Random.Range (0.4f, 0.6f);
					blendUp = false;
					blurColor2.a = 0;
					blurImage[1].color = blurColor2;
					captureScreen.SheduleCapture();
				}
			}
			else {
				blurColor1 = blurImage[0].color;
				blurColor1.a = Mathf.Lerp (blurColor1.a, 0, 0.02f);
				blurImage[0].color = blurColor1;
				blurColor2 = blurImage[1].color;
				blurColor2.a = Mathf.Lerp (blurColor2.a, targetAlpha, 0.02f);
				blurImage[1].color = blurColor2;
				if (Mathf.Abs (blurColor2.a - targetAlpha) < 0.02f) {
					targetAlpha = Random.Range (0.4f, 0.6f);
					blendUp = true;
					blurColor1.a = 0;
					blurImage[0].color = blurColor1;
					captureScreen.SheduleCapture();
				}
			}
			// Unity treats a plain integer yield as "resume next frame", so 2 waits one frame, not
			// two.
			yield return 2;
		}
	}

	/// <summary>
	/// This never ends on its own: both blur alphas decay by 20% per frame for as long as the
	/// object lives.
	/// </summary>
	IEnumerator BlurAlphaOff () {
		while (true) {
			Color blurColor1 = blurImage[0].color;
			blurColor1.a = Mathf.Lerp (blurColor1.a, 0, 0.2f);
			blurImage[0].color = blurColor1;
			Color blurColor2 = blurImage[1].color;
			blurColor2.a = Mathf.Lerp (blurColor2.a, 0, 0.2f);
			blurImage[1].color = blurColor2;

			yield return 0;
		}
	}

	IEnumerator CameraAnimationUpdate () {
		while (true) {
			cameraTransform.localPosition = Vector3.Lerp (cameraTransform.localPosition, Vector3.zero, 0.02f);
			cameraTransform.localRotation = Quaternion.Slerp (cameraTransform.localRotation, Quaternion.identity, 0.02f);
			yield return 0;
		}
	}

	/// <summary>
	/// t advances by 1/fadeSpeed per second. Fader alpha follows faderCurve at t, but each frame
	/// the fader moves only halfway to that colour. Past t 0.55, freddyAnimator.speed grows every
	/// frame by t - 0.55, so at t 0.8 it gains 0.25 that frame and the speed-up compounds.
	/// </summary>
	IEnumerator FaderBlink () {
		fader.enabled = true;
		float t = 0;
		Color lerpColor = new Color(fader.color.r, fader.color.g, fader.color.b, 0.0f);
		while (t < 1) {
			t += Time.deltaTime / fadeSpeed;
			if (t > 0.55f) {
				freddyAnimator.speed += (t - 0.55f);
			}
			lerpColor.a = faderCurve.Evaluate(t);
			fader.color = Color.Lerp(fader.color, lerpColor, 0.5f);
			yield return 0;
		}
		yield return 0;
	}

	/// <summary>
	/// The ambient sound starts audioDelay seconds after the death sequence begins.
	/// </summary>
	IEnumerator AudioDelay () {
		if (audioDelay > 0) {
			yield return new WaitForSeconds (audioDelay);
		}
		myAudioAmbient.Play ();
	}
}
