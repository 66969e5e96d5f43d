/*
 * Restores normal time and volume on Start, then fails the level when the crate hits anything
 * except the objects named collider, crate, car1, car2 or car3.
 */
using UnityEngine;

public class Crate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		AudioListener.volume = 1;
	}
	
	void OnCollisionEnter(Collision col) {

		string colName = col.gameObject.name;
		if(!colName.Equals("collider") && !colName.Equals("crate") && 

		   !colName.Equals("car1") && !colName.Equals("car2") && !colName.Equals("car3"))
		{
			GlobalVariable.levelFailed=true;
		}
		
	}
}
