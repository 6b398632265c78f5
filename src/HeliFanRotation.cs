/*
 * Spins this transform about one chosen local axis by adding Speed × deltaTime to a stored angle
 * each frame. Speed climbs toward about 10000 degrees per second normally, and falls to zero while
 * IsSlowing is set.
 */
using UnityEngine;

public class HeliFanRotation : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y,
        Z
    }

    private Transform Body;
    private float rot;
    public Axis HeliAxisToRotate;
    public float Speed = 10000;
    [HideInInspector]
    public bool IsSlowing;

	void Start ()
    {
        Body = transform;
	}
	
	void Update ()
    {
        // The angle is added before Speed changes, so each frame spins at the previous frame's
        // speed; Quaternion.Euler copes with the angle growing past 360.
        rot += Time.deltaTime * Speed;

        //slow down the fan when game is completed
        if (IsSlowing)
        {
            // Speed stops at zero, on every axis.
            if (Speed >= 0)
                Speed = Mathf.Max(Speed - Time.deltaTime * 5000, 0);
        }
        else
        {
            // Ramping at 5000 per second takes about two seconds from rest to full speed, and the
            // last step can push slightly past 10000.
            if (Speed <= 10000)
                Speed += Time.deltaTime * 5000;
        }

        if (HeliAxisToRotate == Axis.X)
        {
            Body.localRotation = Quaternion.Euler(new Vector3(rot, 0, 0));
        }
        else if(HeliAxisToRotate == Axis.Y)
        {
            Body.localRotation = Quaternion.Euler(new Vector3(0, rot, 0));
        }
        else if(HeliAxisToRotate == Axis.Z)
        {
            Body.localRotation = Quaternion.Euler(new Vector3(0, 0, rot));
        }
    }
}
