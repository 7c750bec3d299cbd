using UnityEngine;

public class MonsterController : MonoBehaviour {

	/// <summary>
	/// An ambient scare is over and the game goes on: the camera transitions run again with no
	/// custom target, and the custom fog ends.
	/// </summary>
	public void EndAmbientScare () {
		Game game = GetComponent<Game>();
		game.cameraTransitions.IsActive = true;
		game.cameraTransitions.customCameraTarget = null;
		game.customFogTarget = -1;
		game.customFogTargetSpeed = -1;
	}
}
