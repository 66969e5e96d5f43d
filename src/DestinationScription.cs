/*
 * Checkpoint in a chain of sibling objects indexed by GlobalVariable.cpNo; entering one activates
 * the next sibling and adds 100 cash, or completes the level at the last one.
 */
using UnityEngine;

public class DestinationScription : MonoBehaviour {
		
	public AudioSource audioSource;

	// Use this for initialization
	void Start () {
	
		if(GlobalVariable.arrowPointer==null){
			GlobalVariable.arrowPointer=this.gameObject;
		}
	}

	void OnTriggerEnter(Collider other) {
        
		if(!other.name.Equals("Terrain")){
            
            audioSource.Play();

			int childNum = this.gameObject.transform.parent.childCount;

			// Example with three checkpoints and cpNo at 0: the first pass raises it to 1, the
			// second to 2, and the third finds 2 < 2 false and completes the level.
			if (GlobalVariable.cpNo < childNum-1) {
				++GlobalVariable.cpNo;
                GlobalVariable.arrowPointer = this.gameObject.transform.parent.GetChild(GlobalVariable.cpNo).gameObject;
                GlobalVariable.arrowPointer.SetActive (true);

				GlobalVariable.gameCash = GlobalVariable.gameCash + 100;
			} else {
				GlobalVariable.levelComp=true;
				GlobalVariable.isHandBrake=true;
			}
			
			this.gameObject.SetActive(false);
		}
	}
}
