using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScareTests : SceneTest {

	static AudioClip Clip (float length) {
		return new AudioClip { length = length };
	}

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
		scare.monster = scare.monsterImage.GetComponent<RectTransform>();
		scare.shake = scare.monster.gameObject.AddComponent<SmoothShake>();
		scare.shake.enabled = false;
		scare.myAudio = scare.GetComponent<AudioSource>();
		scare.myClips = new AudioClip[] { Clip(2) };
		return scare;
	}

	[Fact]
	public void ScareWaitsForItsRoomThenCatchesThePlayerAndEndsTheGame () {
		Game game = MakeGame(Rooms.tunnels);
		Scare scare = MakeScare();
		Run(1);
		game.cameraTransitions.targetRoom = Rooms.vent;
		Run(1);
		Assert.False(game.IsEnd);
		Assert.Equal(-1, game.customFogTarget);

		game.cameraTransitions.targetRoom = Rooms.tunnel2;
		Run(0.6f);
		Assert.True(game.IsEnd);
		Assert.False(game.cameraTransitions.IsActive);
		Assert.Equal(0.2f, game.customFogTarget);
		Assert.True(scare.fader.enabled && scare.monsterImage.enabled && scare.shake.enabled);
		Assert.True(scare.myAudio.isPlaying);
		Assert.Same(scare.myClips[0], scare.myAudio.clip);
		Assert.NotEqual(Vector3.zero, scare.monster.localPosition);

		Run(1);
		Assert.False(scare.shake.enabled);
		Assert.Equal(Vector3.zero, scare.monster.localPosition);
		Assert.InRange(scare.monster.localScale.x, 2, 12);
		Assert.InRange(scare.fader.color.a, 0.5f, 1);
		Assert.True(RenderSettings.fogDensity > 0);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());

		Run(3);
		Assert.Equal(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
		Assert.False(scare.monsterImage.enabled);
		Assert.Equal(12, scare.monster.localScale.x, 2);
	}

	[Fact]
	public void AScareWhoseGameIsOverDestroysItself () {
		Game game = MakeGame(Rooms.tunnel2);
		Scare scare = MakeScare();
		game.Scared(true);
		Run(1);
		Assert.False(scare);
		Assert.False(scare.fader.enabled);
		Assert.NotEqual(Rooms.gameover, game.cameraTransitions.GetTargetRoom());
	}
}
