using UnityEngine;

public class BarrierOpenerScript : MonoBehaviour {

	public Animation animBarrier;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){

		// Only the object named "collider" raises the barrier; this matches the name
		// DestinationScript checks.
		string colName = col.name;
		if(colName.Equals("collider"))
		{
			animBarrier.Play();
		}
	}
}
