/*
 * Drives a configurable monster scare. CheckScare waits for the camera's target room to leave
 * blockedSpawnRooms, then to leave blockedRooms, then to match availableRooms. It then applies
 * optional camera and fog overrides, waits startDelay, attaches myGraphics to spawnPosition and
 * plays that object's Animator. Freeze, shake, explosion, fade and audio each run as their own
 * delayed coroutine. StopDelay waits for the animation to finish, ends a kill scare or hides the
 * graphics of an ambient one, and destroys the object once its audio has stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Monster : MonoBehaviour {

	public float	explosionStrength = 30.0f;
	public Transform spawnPosition;
	public AudioSource myAudio;
	public AudioClip[] myClips;
	public AudioClip[] myIntroClips;
	public Transform myGraphics;
	public Animator myGraphicsAnimator;
	private Game 	game;
	private Transform cameraTransform;
	private Animator myAnimator;
	public Transform explosionPrefab;
	public Transform explosionPivot;
	public ExplosionLight explosionLight;
	public Rigidbody[] rigidbodies;
	public MeshRenderer[] myRenderers;
	public Transform explosionForce;
	/// <summary>
	/// A value of -1 means the game's current setting is kept; only values above -1 are applied.
	/// </summary>
	public float fogTarget = -1;
	public float fogTargetSpeed = -1;
	public float cameraMoveSpeed = -1;
	public float cameraRotateSpeed = -1;
	public Rooms[] blockedRooms;
	public Rooms[] availableRooms;
	public Rooms[] blockedSpawnRooms;
	private bool isReadyToScare;
	public float audioDelay;
	public float introAudioDelay;
	public float startDelay;
	public float freezeDelay;
	public float shakeDelay;
	public float explosionDelay;
	public float freezeAngleY;
	public Transform cameraTarget;

	public bool isKillScare;
	public bool keepCamera;
	public bool shakeCamera;
	public bool freezeCamera;
	public bool freezeCameraAngleY;
	public bool explodeBomb;
	public bool shouldFixForNotWideScreen;
	public Vector3 fixOffset = Vector3.zero;
	public bool shouldFadeAlphaIn;
	public float fadeAlphaInSpeed = 1.0f;
	public bool shouldFadeAlphaOut;
	public float fadeAlphaOutSpeed = 1.0f;
	public float fadeAlphaOutDelay = 3.0f;
	public ParticleSystem particles;

	public bool IsReadyToScare {
		get {
			return isReadyToScare;
		}
	}

	void Start () {

		game = GameObject.FindWithTag("GameController").GetComponent<Game>();
		cameraTransform = Camera.main.transform;

		// An aspect of 1.6 or wider cancels the offset. 1920x1080 is 1.78, so the flag is cleared;
		// 1024x768 is 1.33, so fixOffset is applied later.
		if (shouldFixForNotWideScreen) {
			float ratio = (float)Screen.width / Screen.height;
			if (ratio >= 1.6f) {
				shouldFixForNotWideScreen = false;
			}
		}

		StartCoroutine(CheckScare());

	}

	IEnumerator CheckScare () {
	
		while (true) {
			// An empty blocked list passes straight through, since no entry can match.
			bool shouldWait = false;
			for (int i = 0; i < blockedSpawnRooms.Length; i++) {
				if (blockedSpawnRooms[i] == game.cameraTransitions.GetTargetRoom ()) {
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

		while (true) {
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

		// No entry is checked when availableRooms is empty, so this loop waits until some listed
		// room becomes the target.
		while (!isReadyToScare) {
			for (int i = 0; i < availableRooms.Length; i++) {
				if (availableRooms[i] == game.cameraTransitions.GetTargetRoom ()) {
					isReadyToScare = true;
					break;
				}
			}
			yield return 0;
		}

		// Camera overrides take effect before startDelay, while the fog overrides below apply only
		// after it.
		if (cameraMoveSpeed > -1) {
			game.cameraTransitions.customMoveSpeed = cameraMoveSpeed;
		}
		if (cameraRotateSpeed > -1) {
			game.cameraTransitions.customRotationSpeed = cameraRotateSpeed;
		}
		if (cameraTarget) {
			game.cameraTransitions.customCameraTarget = cameraTarget;
		}

		if (startDelay > 0) {
			float t = 0;
			while (t < startDelay) {
				t += Time.deltaTime;	
				yield return 0;
			}
		}

		// If the game ended during the waits, the monster destroys itself instead of appearing.
		if (game.IsEnd) {
			Destroy(gameObject);
			yield break;
		}
	
		if (fogTarget > -1) {
			game.customFogTarget = fogTarget;
		}
		if (fogTargetSpeed > -1) {
			game.customFogTargetSpeed = fogTargetSpeed;
		}
		if (isKillScare) {
			game.Scared(keepCamera);
		}

		// The Animator comes from spawnPosition, not this object; StopDelay later reads its state
		// length.
		myAnimator = spawnPosition.GetComponent<Animator>();
		if (shouldFixForNotWideScreen) {
			transform.position += fixOffset;
		}
		
		// Parenting and zeroing the local pose snaps the graphics onto the spawn point, so its
		// animation carries them.
		myGraphics.parent = spawnPosition;
		myGraphics.localPosition = Vector3.zero;
		myGraphics.localRotation = Quaternion.identity;
		StartCoroutine(AudioDelay ());
		StartCoroutine(IntroAudioDelay());

		// The wait ends after freezeDelay seconds. With freezeCameraAngleY it ends early once the
		// camera's yaw, read in degrees from 0 to 360, exceeds freezeAngleY: for example,
		// freezeAngleY 90 and a yaw of 120 break at once.
		if (freezeDelay > 0) {
			float t = 0;
			while (t < freezeDelay) {
				t += Time.deltaTime;
				if (freezeCameraAngleY) {
					if (freezeAngleY < cameraTransform.rotation.eulerAngles.y) {
						break;
					}
				}
				yield return 0;
			}
		}
		if (freezeCamera) {
			game.FreezeCamera ();
		}
		if (shakeCamera) {
			StartCoroutine(ShakeDelay ());
		}
		if (explosionPrefab) {
			StartCoroutine(ExplosionDelay ());
		}
		
		myAnimator.enabled = true;
		myAnimator.Play("main", 0, 0);
		if (myGraphicsAnimator) {
			myGraphicsAnimator.enabled = true;
		}

		if (shouldFadeAlphaIn) {
			StartCoroutine(FadeAlpha (true, fadeAlphaInSpeed, true));
		}
		if (shouldFadeAlphaOut) {
			StartCoroutine(FadeAlpha (false, fadeAlphaOutSpeed, false, fadeAlphaOutDelay));
		}

		StartCoroutine (StopDelay ());

	}

	IEnumerator ExplosionDelay () {
		if (explosionDelay > 0) {
			yield return new WaitForSeconds (explosionDelay);
		}

		Instantiate(explosionPrefab, explosionPivot.position, Quaternion.identity);
		if (explosionLight) {
			explosionLight.SetActive(true);
		}

		if (explodeBomb) {
			game.bombController.Explode (true);
		}
		
		// Each body is made dynamic and pushed away from explosionForce with an effect radius of
		// 120.
		for (int i = 0; i < rigidbodies.Length; i++) {
			rigidbodies[i].isKinematic = false;
			rigidbodies[i].AddExplosionForce(explosionStrength, explosionForce.position, 120);

		}
	}

	/// <summary>
	/// t rises by deltaTime/speed, so speed is the fade length in seconds: 2 gives a two-second
	/// fade. With setAlpha, every material is first set to the fade-in end value before the loop
	/// drives alpha from t.
	/// </summary>
	IEnumerator FadeAlpha (bool fadeIn, float speed, bool setAlpha, float delay = 0) {
		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}
		if (setAlpha) {
			for (int i = 0; i < myRenderers.Length; i++) {
				Color color = myRenderers[i].material.GetColor("_Color");
				color.a = (fadeIn ? 1 : 0);
				myRenderers[i].material.SetColor("_Color", color);
			}
		}
		float t = 0;
		while (t < 1) {
			t += Time.deltaTime / speed;
			for (int i = 0; i < myRenderers.Length; i++) {
				Color color = myRenderers[i].material.GetColor("_Color");
				color.a = (fadeIn ? t : 1.0f - t);
				myRenderers[i].material.SetColor("_Color", color);
			}
			// This yields once per frame, resuming after that frame has rendered.
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator ShakeDelay () {
		if (shakeDelay > 0) {
			yield return new WaitForSeconds (shakeDelay);
		}
		game.CameraShake (1.5f, 0.025f, true, true);
	}

	IEnumerator IntroAudioDelay () {
		if (introAudioDelay > 0) {
			yield return new WaitForSeconds (introAudioDelay);
		}
		// An empty intro list plays nothing rather than indexing into it.
		if (myIntroClips.Length == 0) {
			yield break;
		}
		myAudio.clip = myIntroClips[Random.Range(0, myIntroClips.Length)];
		myAudio.Play ();
	}

	IEnumerator AudioDelay () {
		if (audioDelay > 0) {
			yield return new WaitForSeconds (audioDelay);
		}
		if (myClips.Length > 0) {
			myAudio.clip = myClips[Random.Range(0, myClips.Length)];
			myAudio.Play ();
		}
	}

	IEnumerator StopDelay () {
		// Waiting one frame lets the Animator enter "main" before its state length is read.
		yield return 0;

		// Stops 0.1 s before the clip ends, e.g. a 3 s clip at speed 1 gives 2.9 s, at speed 2 1.4 s.
		float stopDelay = myAnimator.GetCurrentAnimatorStateInfo(0).length / myAnimator.speed - 0.1f;
		yield return new WaitForSeconds (stopDelay);

		myAnimator.enabled = false;
		if (particles) {
			particles.transform.parent = null;
			particles.Stop ();
			Destroy (particles.gameObject, 2);
		}
		
		// A kill scare hands back to the game and fades the fader. An ambient scare hides its
		// graphics and ends through the monster controller.
		if (isKillScare) {
			game.KillScareEnded();
			game.SetFader (true, 0.35f, 0.0f);
		}
		else {
			myGraphics.gameObject.SetActive (false);
			game.monsterController.EndAmbientScare();
		}

		// Destruction waits at least 2 s, then until myAudio stops, so a playing clip is not cut
		// off.
		yield return new WaitForSeconds (2.0f);
		while (myAudio.isPlaying) {
			yield return 0;
		}
		Destroy(gameObject);
	}

}
