using System;
using GooglePlayGames;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene at time 0, with a signed-in player, and plays the host's part:
/// it builds the scene in code and advances frames of 1/30 s.
/// </summary>
public abstract class SceneTest {

	protected SceneTest () {
		EngineLoop.Clear();
		PlayGamesPlatform.Instance.signedIn = true;
	}

	protected static void Run (float seconds) {
		for (int i = 0; i < Math.Round(seconds * 30); i++) {
			EngineLoop.Advance(1 / 30f);
		}
	}

	protected static T Make<T> (params Type[] more) where T : Component {
		return new GameObject(typeof(T).Name, more).AddComponent<T>();
	}

	/// <summary>The main camera and the game controller, with the player in room.</summary>
	protected static Game MakeGame (Rooms room) {
		Make<CaptureScreen>(typeof(Camera)).gameObject.tag = "MainCamera";
		Game game = Make<Game>();
		game.gameObject.tag = "GameController";
		game.cameraTransitions = game.gameObject.AddComponent<CameraTransitions>();
		game.monsterController = game.gameObject.AddComponent<MonsterController>();
		game.bombController = game.gameObject.AddComponent<BombController>();
		game.cameraTransitions.targetRoom = room;
		game.fader = Make<UnityEngine.UI.Image>();
		game.fader.color = new Color(0, 0, 0, 0);
		return game;
	}
}
