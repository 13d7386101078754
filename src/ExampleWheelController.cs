/*
 * Spins a rigidbody wheel with the arrow keys and writes its clamped spin speed into a material
 * property each frame.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ExampleWheelController : MonoBehaviour
{
	private static class Uniforms
	{
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}

	private Rigidbody m_Rigidbody;

	public float acceleration;

	public Renderer motionVectorRenderer;

	private void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100f;
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		// The spin about local X is negated and divided by the 100 rad/s limit. An angular
		// velocity x of -40 gives 0.4, which the clamp below cuts to 0.25.
		float motionAmount = (0f - m_Rigidbody.angularVelocity.x) / 100f;
		if (motionVectorRenderer)
		{
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
		}
	}
}
