using UnityEngine;

/// <summary>
/// The light of an explosion: its object is the light.
/// </summary>
public class ExplosionLight : MonoBehaviour {

	public void SetActive (bool active) {
		gameObject.SetActive(active);
	}
}
