/*
 * Maps between 2D simulation and 3D world coordinates by swapping and negating axes, with world y
 * always zero; sim (3,4) becomes world (-4,0,-3) and converts back to (3,4).
 */
using UnityEngine;


public class Cardboard
{
    public static bool isCardboard = false;

    public static Vector3 ConvertToWorld(Vector3 vSim)
    {
        Vector3 vWorld = Vector3.zero;
        vWorld.x = -vSim.y;
        vWorld.z = -vSim.x;
        return vWorld;
    }

    public static Vector2 ConvertToSim(Vector3 vWorld)
    {
        Vector2 vSim = Vector3.zero;
        vSim.x = -vWorld.z;
        vSim.y = -vWorld.x;
        return vSim;
    }
}
