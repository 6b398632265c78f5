using UnityEngine;

public class Transformer : MonoBehaviour
{
    public static Transformer instance;

    public GameObject[] TankObject;
    public GameObject[] RobotObject;
    // 0 while the player drives the tank form, 1 in the robot form.
    public static int PlayerIndex;

    void Awake()
    {
        instance = this;
    }
}
