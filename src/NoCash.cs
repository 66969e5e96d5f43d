using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Panel type whose only behaviour comes from BasePanel.
/// </summary>
public class NoCash : BasePanel
    {
  
    // Use this for initialization
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
    }

   
  
}
