/*
 * Drives Scare, Monster and FreddyScareMaim through timed frames and checks what each one does to
 * the shared Game: the fog override, the camera transitions, the end flag and the later switch to
 * the gameover room. Each builder wires a scare's fields by hand. Its blocked and available rooms
 * keep the scare idle until the camera's target room is one it may fire in. Run advances whole
 * 1/30 s frames, so many checks use ranges that allow for where a fade or move has got to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScareTests : SceneTest {

	/// <summary>
	/// A clip that carries only a length, which the scares here read as its duration.
	/// </summary>
	static AudioClip Clip (float length) {
		return new AudioClip { length = length };
	}

	/// <summary>
	/// A kill scare that is blocked in tunnels, fires only in tunnel2 and waits 0.5 s first. The
	/// fader, monster image and shake start disabled so the test can see the scare switch them on.
	/// </summary>
	Scare MakeScare () {
		Scare scare = Make<Scare>(typeof(AudioSource));
		scare.isKillScare = true;
		scare.blockedRooms = new Rooms[] { Rooms.tunnels };
		scare.availableRooms = new Rooms[] { Rooms.tunnel2 };
		scare.startDelay = 0.5f;
		scare.scareTime = 4;
		scare.shakeTime = 1;
		scare.fogTarget = 0.2f;
		scare.fogTargetSpeed = 0.1f;
		scare.fader = Make<Image>();
		scare.fader.color = new Color(0, 0, 0, 0);
		scare.fader.enabled = false;
		scare.monsterImage = Make<Image>(typeof(RectTransform));
		scare.monsterImage.enabled = false;
		// The image's RectTransform is the monster whose shake offset and growing scale are
		// checked.
		scare.monster = scare.monsterImage.GetComponent<RectTransform>();
		scare.shake = scare.monster.gameObject.AddComponent<SmoothShake>();
		scare.shake.enabled = false;
		scare.myAudio = scare.GetComponent<AudioSource>();
		scare.myClips = new AudioClip[] { Clip(2) };
		return scare;
	}

	[Fact]
	public void ScareWaitsForItsRoomThenCatchesThePlayerAndEndsTheGame () {
		// The game starts in a blocked room and then moves to one outside availableRooms. After
		// two seconds the game has not ended and customFogTarget is still -1, the value for no
		// override.
		Game game = MakeGame(Rooms.tunnels);
		Scare scare = MakeScare();
		Run(1);
		game.cameraTransitions.targetRoom = Rooms.vent;
		Run(1);
		Assert.False(game.IsEnd);
		Assert.Equal(-1, game.customFogTarget);

		game.cameraTransitions.targetRoom = Rooms.tunnel2;
		// 0.6 s is 18 frames, which covers the 0.5 s startDelay.
		Run(0.6f);
		Assert.True(game.IsEnd);
		// Once the scare fires, transitions stop, the fog target becomes 0.2, and the visuals and
		// its only clip start. The shake has moved the monster off zero.
		Assert.False(game.cameraTransitions.IsActive);
		Assert.Equal(0.2f, game.customFogTarget);
		Assert.True(scare.fader.enabled && scare.monsterImage.enabled && scare.shake.enabled);
		Assert.True(scare.myAudio.isPlaying);
		Assert.Same(scare.myClips[0], scare.myAudio.clip);
		Assert.NotEqual(Vector3.zero, scare.monster.localPosition);

		// One more second takes the scare past shakeTime 1, so the monster is back at zero. Its
		// scale (2–12), the fader alpha (at least 0.5) and the fog density are still on their way,
		// and the game is not yet over.
		Run(1);
		Assert.False(scare.shake.enabled);
		Assert.Equal(Vector3.zero, scare.monster.localPosition);
		Assert.InRange(scare.monster.localScale.x, 2, 12);
		Assert.InRange(scare.fader.color.a, 0.5f, 1);
		Assert.InRange(RenderSettings.fogDensity, 0.14f, 0.17f);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());

		// Past the 4 s scareTime the game goes to gameover, the image is hidden, and the scale has
		// reached 12 to two decimals.
		Run(3);
		Assert.Equal(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
		Assert.False(scare.monsterImage.enabled);
		Assert.Equal(12, scare.monster.localScale.x, 2);
	}

	[Fact]
	public void AScareWhoseGameIsOverDestroysItself () {
		Game game = MakeGame(Rooms.tunnel2);
		Scare scare = MakeScare();
		// The game has already ended before the scare's first frame, so the scare destroys itself.
		// It never enables the fader and never sends the game to gameover.
		game.Scared(true);
		Run(1);
		Assert.False(scare);
		Assert.False(scare.fader.enabled);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
	}

	/// <summary>
	/// This monster may not spawn in dig, is blocked in tunnels and fires in tunnel3. Its spawn
	/// Animator starts disabled with a 3 s state. The graphics and particles are parented under the
	/// monster so that the test can check their later reparenting.
	/// </summary>
	Monster MakeMonster (bool isKillScare) {
		Monster monster = Make<Monster>(typeof(AudioSource));
		monster.isKillScare = isKillScare;
		monster.blockedSpawnRooms = new Rooms[] { Rooms.dig };
		monster.blockedRooms = new Rooms[] { Rooms.tunnels };
		monster.availableRooms = new Rooms[] { Rooms.tunnel3 };
		Animator spawn = Make<Animator>();
		spawn.enabled = false;
		spawn.stateLength = 3;
		monster.spawnPosition = spawn.transform;
		monster.spawnPosition.position = new Vector3(0, 0, 5);
		monster.myGraphics = new GameObject("graphics").transform;
		monster.myGraphics.parent = monster.transform;
		monster.myAudio = monster.GetComponent<AudioSource>();
		monster.myClips = new AudioClip[] { Clip(4) };
		monster.cameraTarget = new GameObject("view").transform;
		monster.cameraTarget.position = new Vector3(0, 1, 4);
		monster.cameraMoveSpeed = 2;
		monster.cameraRotateSpeed = 3;
		monster.fogTarget = 0.3f;
		monster.fogTargetSpeed = 1;
		monster.particles = Make<ParticleSystem>();
		monster.particles.transform.parent = monster.transform;
		return monster;
	}

	[Fact]
	public void MonsterKillScareWaitsForItsRoomsExplodesAndEndsTheGame () {
		Game game = MakeGame(Rooms.dig);
		Monster monster = MakeMonster(true);
		monster.keepCamera = true;
		monster.freezeCamera = true;
		monster.freezeDelay = 0.5f;
		monster.shakeCamera = true;
		GameObject assets = new GameObject("assets");
		assets.SetActive(false);
		// The prefab sits under an inactive parent, so FindWithTag can match only an active copy
		// made from it.
		monster.explosionPrefab = new GameObject("explosion").transform;
		monster.explosionPrefab.gameObject.tag = "Explosion";
		monster.explosionPrefab.parent = assets.transform;
		monster.explosionPivot = new GameObject("pivot").transform;
		monster.explosionPivot.position = new Vector3(2, 0, 5);
		monster.explosionForce = monster.explosionPivot;
		monster.explosionLight = Make<ExplosionLight>();
		monster.explosionLight.gameObject.SetActive(false);
		monster.explodeBomb = true;
		game.bombController.bomb = new GameObject("bomb");
		monster.rigidbodies = new Rigidbody[] { Make<Rigidbody>() };
		monster.myRenderers = new MeshRenderer[] { Make<MeshRenderer>() };
		monster.shouldFadeAlphaIn = true;
		Transform cameraTransform = Camera.main.transform;

		// Half a second in each room: dig (no spawning), tunnels (blocked) and vent (not
		// available). None of them hands the camera a custom target.
		foreach (Rooms room in new Rooms[] { Rooms.dig, Rooms.tunnels, Rooms.vent }) {
			game.cameraTransitions.targetRoom = room;
			Run(0.5f);
			Assert.Null(game.cameraTransitions.customCameraTarget);
		}
		game.cameraTransitions.targetRoom = Rooms.tunnel3;
		// Three frames in tunnel3 fire the scare. The camera target, the speeds 2 and 3 and fog
		// 0.3 are handed to the transitions. The graphics move under the spawn point at (0,0,5).
		// The camera, still moving from the origin toward z 4, is between 0.1 and 1.
		Run(0.1f);
		Assert.Same(monster.cameraTarget, game.cameraTransitions.customCameraTarget);
		Assert.Equal(2, game.cameraTransitions.customMoveSpeed);
		Assert.Equal(3, game.cameraTransitions.customRotationSpeed);
		Assert.Equal(0.3f, game.customFogTarget);
		Assert.True(game.IsEnd);
		Assert.Same(monster.spawnPosition, monster.myGraphics.parent);
		Assert.Equal(new Vector3(0, 0, 5), monster.myGraphics.position);
		Assert.True(game.cameraTransitions.IsActive);
		Assert.InRange(cameraTransform.position.z, 0.1f, 1);

		// At 0.55 s the 0.5 s freezeDelay has passed, so transitions stop and the camera is held.
		// The next 0.1 s only shakes it by less than 0.1.
		Run(0.45f);
		Assert.False(game.cameraTransitions.IsActive);
		Vector3 frozen = cameraTransform.position;
		Run(0.1f);
		Assert.NotEqual(frozen, cameraTransform.position);
		Assert.InRange(Vector3.Distance(frozen, cameraTransform.position), 0, 0.1f);
		// The explosion step: the spawn animator plays main, a copy stands at the pivot (2,0,5),
		// the light is on, the bomb is off, the rigidbody is no longer kinematic, and the alpha is
		// fading in.
		Assert.Equal("main", monster.spawnPosition.GetComponent<Animator>().state);
		Assert.Equal(new Vector3(2, 0, 5), GameObject.FindWithTag("Explosion").transform.position);
		Assert.True(monster.explosionLight.gameObject.activeSelf);
		Assert.False(game.bombController.bomb.activeSelf);
		Assert.False(monster.rigidbodies[0].isKinematic);
		Assert.InRange(monster.myRenderers[0].material.GetColor("_Color").a, 0.05f, 0.3f);

		// After the 3 s spawn state, alpha is 1 and the game is in gameover. The animator is off,
		// the particles are detached and stopped, and the fader is on while the monster still
		// exists.
		Run(3);
		Vector3 shaken = cameraTransform.position;
		Assert.InRange(Vector3.Distance(frozen, shaken), 0, 0.1f);
		Assert.Equal(1, monster.myRenderers[0].material.GetColor("_Color").a, 3);
		Assert.Equal(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
		Assert.False(monster.spawnPosition.GetComponent<Animator>().enabled);
		Assert.Null(monster.particles.transform.parent);
		Assert.False(monster.particles.isPlaying);
		Assert.True(game.fader.enabled);
		Assert.True(monster);

		// 2.5 s later the shake has stopped, the fader is opaque, and the detached particles and
		// the monster have both been destroyed.
		Run(2.5f);
		Assert.Equal(shaken, cameraTransform.position);
		Assert.Equal(1, game.fader.color.a);
		Assert.False(monster.particles);
		Assert.False(monster);
	}

	[Fact]
	public void MonsterAmbientScareHidesItselfAndReleasesTheCamera () {
		// A non-kill monster takes over the camera and fog at once. After its 3 s spawn state it
		// hides its graphics and gives control back (no target, fog -1) without ending the game.
		// Later it destroys itself.
		Game game = MakeGame(Rooms.tunnel3);
		Monster monster = MakeMonster(false);
		monster.myAudio.clip = Clip(0);
		Run(0.5f);
		Assert.Same(monster.cameraTarget, game.cameraTransitions.customCameraTarget);
		Assert.Equal(0.3f, game.customFogTarget);
		Run(3);
		Assert.False(monster.myGraphics.gameObject.activeSelf);
		Assert.True(game.cameraTransitions.IsActive);
		Assert.Null(game.cameraTransitions.customCameraTarget);
		Assert.Equal(-1, game.customFogTarget);
		Assert.False(game.IsEnd);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
		Run(2.5f);
		Assert.False(monster);
	}

	[Fact]
	public void FallingRockDropsNearTheCameraAndItsHitRunsTheMaimScare () {
		Game game = MakeGame(Rooms.tunnel4);
		game.avalancheGround = new GameObject("ground");
		game.avalancheGround.SetActive(false);
		Transform cameraTransform = Camera.main.transform;
		// The camera's collider starts off and the camera stands at z 10, away from the rock at x
		// 1.
		cameraTransform.gameObject.AddComponent<BoxCollider>().enabled = false;
		cameraTransform.position = new Vector3(0, 1.7f, 10);
		FreddyScareMaim scare = Make<FreddyScareMaim>();
		scare.isKillScare = true;
		scare.availableRooms = new Rooms[] { Rooms.tunnel4 };
		scare.scareTime = 5;
		// The rock is a child of the scare, and hitting it sends StoneHit up to the scare.
		ColliderSendMessage rock = Make<ColliderSendMessage>(typeof(Rigidbody), typeof(BoxCollider));
		rock.callMethodName = "StoneHit";
		rock.transform.parent = scare.transform;
		rock.transform.position = new Vector3(1, 0, 0);
		scare.avalancheBlock = rock.transform;
		scare.animationCamera = Make<Animator>();
		scare.animationCamera.enabled = false;
		scare.animatedCameraTransform = scare.animationCamera.transform;
		scare.animatedCameraTransform.position = new Vector3(0, 1, 0);
		scare.freddyAnimator = Make<Animator>();
		scare.freddy = scare.freddyAnimator.gameObject;
		scare.freddy.transform.position = new Vector3(0, 1, 20);
		scare.freddy.SetActive(false);
		scare.blurImage = new RawImage[] { Make<RawImage>(), Make<RawImage>() };
		scare.fader = Make<Image>();
		scare.fader.enabled = false;
		scare.faderCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		scare.myAudioAmbient = Make<AudioSource>();
		scare.myAudioAmbient.clip = Clip(3);
		scare.myAudioJump = Make<AudioSource>();
		scare.myClipMaim = Clip(1);
		scare.myClipsJump = new AudioClip[] { Clip(1) };
		Rigidbody body = rock.GetComponent<Rigidbody>();

		// After a second the kill scare has ended the game, but transitions still run and the rock
		// waits, still kinematic.
		Run(1);
		Assert.True(game.IsEnd);
		Assert.True(game.cameraTransitions.IsActive);
		Assert.False(game.avalancheGround.activeSelf);
		Assert.True(body.isKinematic);
		// With the camera moved to (2,1.7,1), the rock drops. The ground is enabled, the rock is
		// lifted to y 8 over its own x and z, physics is on, and the camera's collider is enabled.
		cameraTransform.position = new Vector3(2, 1.7f, 1);
		Run(0.1f);
		Assert.True(game.avalancheGround.activeSelf);
		Assert.Equal(new Vector3(1, 8, 0), rock.transform.position);
		Assert.False(body.isKinematic);
		Assert.True(cameraTransform.GetComponent<BoxCollider>().enabled);

		// The hit plays the maim clip and stops the camera transitions.
		rock.gameObject.SendMessage("OnCollisionEnter", new Collision());
		Assert.Same(scare.myClipMaim, scare.myAudioJump.clip);
		Assert.True(scare.myAudioJump.isPlaying);
		Assert.False(game.cameraTransitions.IsActive);
		// The camera is now a child of the animated transform at y 1. The blur shows the main
		// camera's first capture, and the ambient audio and fader start.
		Run(1.1f);
		Assert.InRange(cameraTransform.position.y, 0.9f, 1.1f);
		Assert.NotNull(scare.blurImage[0].texture);
		Assert.Same(cameraTransform.GetComponent<CaptureScreen>().capturedScreenList[0], scare.blurImage[0].texture);
		Assert.Same(scare.animatedCameraTransform, cameraTransform.parent);
		Assert.Equal("main", scare.animationCamera.state);
		Assert.True(scare.myAudioAmbient.isPlaying);
		Assert.True(scare.fader.enabled);

		// Freddy is active while the maim clip is still set. Once he is moved to z 5, the next
		// frames switch to a jump clip and speed up his animator.
		Run(2);
		Assert.True(scare.freddy.activeSelf);
		Assert.Same(scare.myClipMaim, scare.myAudioJump.clip);
		Assert.InRange(scare.blurImage[0].color.a, 0.1f, 0.5f);
		scare.freddy.transform.position = new Vector3(0, 1, 5);
		Run(0.1f);
		Assert.Same(scare.myClipsJump[0], scare.myAudioJump.clip);
		Assert.True(scare.freddyAnimator.speed > 1);
		// Half a second later the camera animator is off and the blur is nearly gone. Gameover
		// comes only after another 2.5 s.
		Run(0.5f);
		Assert.False(scare.animationCamera.enabled);
		Assert.InRange(scare.blurImage[0].color.a, 0, 0.05f);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
		Run(2.5f);
		Assert.Equal(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
	}
}
