using UnityEngine;

public class BombController : MonoBehaviour {

	public GameObject	bomb;

	/// <summary>
	/// The bomb is blown up: its object is hidden. The explosion itself is shown by the caller.
	/// </summary>
	public void Explode (bool withExplosion) {
		bomb.SetActive(false);
	}
}
