/*
 * Destroys its GameObject once the summed frame time exceeds timeToLive seconds, which is 3 by
 * default.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour {
    private float timer = 0;
    public float timeToLive = 3.0f;
    
	void Update () {
        timer += Time.deltaTime;
        if(timer > timeToLive){
            Destroy(gameObject);
        }
	}
}
