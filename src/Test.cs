using EasyRoads3Dv3;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Holds an ERModularRoad reference set in the Inspector; Start does nothing.
/// </summary>
public class Test : MonoBehaviour {
    public ERModularRoad ER;
    // Use this for initialization
    void Start () {
    }
}
