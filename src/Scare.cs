/*
 * Runs a full-screen image scare. Once the target room is clear of blockedRooms and matches
 * availableRooms (an empty list skips either gate), it applies optional fog overrides and waits
 * startDelay. It then shows the fader, monsterImage and shake, and for scareTime seconds darkens
 * the fader, stops the shake and grows monster toward scaleTarget. Finally it reports a kill
 * scare's end and hides the image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scare : MonoBehaviour {

	public Color	faderColor = Color.black;
	public float	scaleTarget = 12.0f;
	public float scaleSpeed = 2.0f;
	public float	fadeSpeed = 1.0f;
	public float	scareTime = 10.0f;
	public float	audioDelay;
	public float	shakeTime = 3.0f;
	public float fogTarget = -1;
	public float fogTargetSpeed = -1;
	public AudioSource	myAudio;
	public AudioClip[]	myClips;
	private Game		game;
	public bool			isKillScare;
	public SmoothShake	shake;
	public Image		fader;
	public Image		monsterImage;
	public RectTransform	monster;
	public Rooms[]		blockedRooms;
	public Rooms[]		availableRooms;
	private bool		isReadyToScare;
	public float		startDelay;
	public float		fadeDelay;
	private Transform	cameraTransform;

	void Start () {

		game = GameObject.FindWithTag("GameController").GetComponent<Game>();
		cameraTransform = Camera.main.transform;

		StartCoroutine(CheckScare());
	
	}
	
	IEnumerator CheckScare () {

		while (true) {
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

		if (fogTarget > -1) {
			game.customFogTarget = fogTarget;
		}
		if (fogTargetSpeed > -1) {
			game.customFogTargetSpeed = fogTargetSpeed;
		}

		float t = 0;
		if (startDelay > 0) {
			while (t < startDelay) {
				t += Time.deltaTime;	
				yield return 0;
			}
		}

		if (game.IsEnd) {
			Destroy(gameObject);
			yield break;
		}


		if (isKillScare) {
			game.Scared(false);
		}
		
		if (fader) {
			fader.enabled = true;
		}
		if (monsterImage) {
			monsterImage.enabled = true;
		}
		if (shake) {
			shake.enabled = true;
		}

		StartCoroutine (AudioDelay ());

		t = 0;
		Vector3 scaleVector = Vector3.one * scaleTarget;
		// The fade and scale steps work per frame, not per second: fadeSpeed 1 closes 1/30 of the
		// colour gap each frame.
		while (t < scareTime) {
			t += Time.deltaTime;
			if (fader != null && t > fadeDelay) {
				fader.color = Color.Lerp(fader.color, faderColor, fadeSpeed / 30);
			}
			// t was reset above, so shakeTime and fadeDelay count from the start of this loop.
			if (shake != null && t > shakeTime) {
				shake.enabled = false;
			}
			// Once monster reaches scaleVector, within Vector3's approximate equality, scaling
			// stops being applied.
			if (monster != null && monster.localScale != scaleVector) {
				monster.localScale = Vector3.Lerp(monster.localScale, scaleVector, scaleSpeed / 30);
			}
			yield return 0;
		}
		if (isKillScare) {
			game.KillScareEnded();
		}
		if (monsterImage) {
			monsterImage.enabled = false;
		}
	}


	IEnumerator AudioDelay () {
		if (audioDelay > 0) {
			yield return new WaitForSeconds (audioDelay);
		}
		myAudio.clip = myClips[Random.Range(0, myClips.Length)];
		myAudio.Play ();
	}

}
