using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



/// <summary>
/// Game-over panel whose behaviour comes entirely from BasePanel.
/// </summary>
public class GameOverUI : BasePanel
    {
  
   
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

    }
   
}
