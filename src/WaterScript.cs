using DG.Tweening;
using EasyRoads3Dv3;
using UnityEngine;
using UnityEngine.UI;



public class WaterScript : MonoBehaviour
{

    private float mass;
    bool runOnce;
    // Colliders inside the water; the effect ends when the last one leaves.
    int inside;

    // Use this for initialization
    void Start()
    {
        AudioListener.volume = 1;
    }

    void OnTriggerEnter(Collider other)
    {

        inside++;
        // runOnce stops further colliders entering from replaying the effect and sound. Exit
        // clears it once the last collider has left.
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
        if (--inside > 0) return;
        GlobalVariable.inWater = false;

        GlobalVariable.fellowCam.transform.GetChild(2).gameObject.SetActive(false);
        runOnce = false;
    }

}
