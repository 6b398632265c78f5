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
        // rot keeps growing without bound; Euler wraps the angle, but float precision drops over
        // long sessions.
        rot += Time.deltaTime * Speed;

        if (HeliAxisToRotate == Axis.X)
        {
            //slow down the fest when game is completed
            if (IsSlowing)
            {
                // Speed can drop a little below zero before this check stops it, and only the X
                // axis speeds up or slows down.
                if (Speed >= 0)
                    Speed -= Time.deltaTime * 5000;
            }
            else
            {
                if (Speed <= 10000)
                    Speed += Time.deltaTime * 5000;
            }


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
