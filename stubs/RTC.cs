// Stand-in for the tank-controller asset (RTC): the controller's inputs, the gun, the camera's
// target. No vehicle physics.
using UnityEngine;

public class RTC_TankController : MonoBehaviour
{
    public float gasInput;
    public float brakeInput;
    public float steerInput;
}

public class RTC_TankGunController : MonoBehaviour
{
    public GameObject mainGun;
    public int shots;

    public void Fire()
    {
        shots++;
    }
}

public class RTC_MainCamera : MonoBehaviour
{
    public static RTC_MainCamera instance;
    public GameObject target;

    void Awake()
    {
        instance = this;
    }

    public void SetTarget(GameObject player)
    {
        target = player;
    }
}
