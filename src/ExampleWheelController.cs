using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration = 0;
    public Renderer motionVectorRenderer;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // The default angular velocity cap would stop the wheel from spinning fast; 100 rad/s
        // allows the full motion effect.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        // move via key input (poor man's wheel controller)
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(+1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Only supports local-space motion amounts.
        // Another method to write motion vectors if the renderer has motion, but no per-vertex motion:
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            // Accessing material makes a per-renderer copy, so only this wheel's shader changes.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
        }
    }
}
