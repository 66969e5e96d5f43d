// Stand-in for the EasyRoads3D road asset: the road component, empty, enough to compile.
using UnityEngine;

namespace EasyRoads3Dv3
{
    public class ERModularRoad : MonoBehaviour { }
}
