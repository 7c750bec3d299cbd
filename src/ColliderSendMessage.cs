/*
 * On the first collision, sends callMethodName up the parent chain once; if deactivateOnHit is
 * set, the collider is disabled on every hit.
 */
using UnityEngine;

public class ColliderSendMessage : MonoBehaviour {
    private bool isActive = true;
    public bool deactivateOnHit = false;
    public string callMethodName = string.Empty;
    
	void OnCollisionEnter(Collision collision) {
        if(isActive){
            isActive = false;
            gameObject.SendMessageUpwards(callMethodName, SendMessageOptions.DontRequireReceiver);
        }
        if(deactivateOnHit){
            GetComponent<Collider>().enabled = false;
        }
	}
}
