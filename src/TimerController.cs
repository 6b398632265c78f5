/*
 * A countdown: while isTime is on and time is positive, each frame subtracts deltaTime, so time
 * can end slightly below zero.
 */
using UnityEngine;

public class TimerController : MonoBehaviour
{
    public static TimerController instance;

    public float time;
    public bool isTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (isTime && time > 0)
        {
            time -= Time.deltaTime;
        }
    }
}
