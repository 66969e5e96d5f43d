using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Pause panel whose behaviour comes entirely from BasePanel.
/// </summary>
public class GamePaused : BasePanel
    {
    

    // Use this for initialization
    void Start () {

        
    }
	
	// Update is called once per frame
	void Update () {

    }
    
}
