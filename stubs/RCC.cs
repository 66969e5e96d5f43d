// Stand-in for the car-physics asset: no physics; CarRespawn puts the truck back where it stood
// when the level started, and the UI controller's pressing flag is kept.
using UnityEngine;

public class CarController : MonoBehaviour
{
    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    public void CarRespawn()
    {
        transform.position = startPosition;
    }
}

public class RCCUIController : MonoBehaviour
{
    public static bool pressing;
}
