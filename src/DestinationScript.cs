using UnityEngine;

public class DestinationScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		
		// Only the part named "collider" counts, so other truck parts touching the destination do
		// nothing.
		string colName = col.collider.name;
		if(colName.Equals("collider"))
		{
			GlobalVariable.levelComp=true;
		}
		
	}
}
