using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Rating panel whose behaviour comes entirely from BasePanel.
/// </summary>
public class GameRate : BasePanel
    {
   

    // Use this for initialization
    void Start () {
       

    }
	
	// Update is called once per frame
	void Update () {

    }
   
}
