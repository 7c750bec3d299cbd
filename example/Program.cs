using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity does for the game: builds a scene with the main camera, the game
/// controller and a UI kill scare, puts the player in the room given on the command line, and
/// advances frames of 1/30 s until the game is over or 30 s of game time have passed.
/// Usage: dotnet run --project example -- tunnel2
/// </summary>
static class Program {

	static int Main (string[] args) {
		Rooms room;
		if (args.Length != 1 || !Enum.TryParse(args[0], out room)) {
			Console.WriteLine("usage: Example <room>, one of: " + string.Join(", ", Enum.GetNames(typeof(Rooms))));
			return 2;
		}

		GameObject cameraObject = new GameObject("Main Camera", typeof(Camera), typeof(CaptureScreen));
		cameraObject.tag = "MainCamera";

		GameObject controller = new GameObject("GameController");
		controller.tag = "GameController";
		Game game = controller.AddComponent<Game>();
		game.cameraTransitions = controller.AddComponent<CameraTransitions>();
		game.monsterController = controller.AddComponent<MonsterController>();
		game.bombController = controller.AddComponent<BombController>();
		game.cameraTransitions.targetRoom = room;

		Scare scare = new GameObject("Scare").AddComponent<Scare>();
		scare.isKillScare = true;
		scare.availableRooms = new Rooms[] { Rooms.tunnel2, Rooms.tunnel3 };
		scare.blockedRooms = new Rooms[] { Rooms.tunnels, Rooms.tunnel1 };
		scare.startDelay = 1;
		scare.scareTime = 5;
		scare.fader = new GameObject("Fader", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		scare.fader.color = new Color(0, 0, 0, 0);
		scare.fader.enabled = false;
		GameObject monster = new GameObject("Monster", typeof(RectTransform), typeof(Image), typeof(SmoothShake));
		scare.monster = monster.GetComponent<RectTransform>();
		scare.monsterImage = monster.GetComponent<Image>();
		scare.monsterImage.enabled = false;
		scare.shake = monster.GetComponent<SmoothShake>();
		scare.shake.enabled = false;
		scare.myAudio = scare.gameObject.AddComponent<AudioSource>();
		scare.myClips = new AudioClip[] { new AudioClip { name = "scream", length = 2 } };

		Console.WriteLine("player in room " + room);
		float caughtAt = -1;
		while (Time.time < 30 && game.cameraTransitions.GetTargetRoom() != Rooms.gameover) {
			EngineLoop.Advance(1 / 30f);
			if (game.IsEnd && caughtAt < 0) {
				caughtAt = Time.time;
				Console.WriteLine("the scare caught the player at " + caughtAt.ToString("0.00") + " s, playing " + scare.myAudio.clip.name);
			}
		}
		if (caughtAt < 0) {
			Console.WriteLine("no scare came in " + Time.time.ToString("0") + " s");
		} else {
			Console.WriteLine("the game ended in room " + game.cameraTransitions.GetTargetRoom() + " at " + Time.time.ToString("0.00") + " s");
		}
		return 0;
	}
}
