using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		string sound=PlayerPrefs.GetString("Sound","true");
		if(sound.Equals("true")){
			AudioListener.volume=1;
		}else{
			AudioListener.volume=0;
		}
    }
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape here goes back to scene 2 rather than quitting the game.
			SceneManager.LoadScene(2);
		}
	}
}
