using DG.Tweening;
using EasyRoads3Dv3;
using UnityEngine;
using UnityEngine.UI;



public class WaterScript : MonoBehaviour
{

    private float mass;
    bool runOnce;

    // Use this for initialization
    void Start()
    {
        AudioListener.volume = 1;
    }

    void OnTriggerEnter(Collider other)
    {

        // runOnce stops further colliders entering from replaying the effect and sound. Exit
        // clears it.
        if (!runOnce)
        {
            GlobalVariable.inWater = true;

            // Child 2 of the follow camera is the in-water overlay, so the child order must stay
            // fixed.
            GlobalVariable.fellowCam.transform.GetChild(2).gameObject.SetActive(true);
            GetComponent<AudioSource>().Play();
            runOnce=true;
        }
       
    }

    void OnTriggerExit(Collider other)
    {
        GlobalVariable.inWater = false;

        GlobalVariable.fellowCam.transform.GetChild(2).gameObject.SetActive(false);
        runOnce = false;
    }

}
