using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Upgrade overlay panel whose behaviour comes entirely from BasePanel.
/// </summary>
public class QiangHua : BasePanel
    {

  

    // Use this for initialization
    void Start () {


    }
	
	// Update is called once per frame
	void Update () {

    }
    
}
