/*
 * A second after a collider whose name contains root enters, makes its Rigidbody kinematic.
 */
using UnityEngine;

public class AllowScript : MonoBehaviour {

	GameObject obj;

    void OnTriggerEnter (Collider other) {
	
		if(other.name.Contains("root"))
		{
			obj = other.gameObject;
			Invoke("waitForAnimation",1);
		}
	}
	
	void waitForAnimation()
	{
		obj.GetComponent<Rigidbody>().isKinematic = true;
	}
}
