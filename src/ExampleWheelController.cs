/*
 * Spins a rigidbody about its local x axis with Up/Down arrow torque and passes the spin rate to a
 * material's _MotionAmount property. The x angular velocity is negated, divided by 100 and clamped
 * to ±0.25; for example, −10 rad/s gives 0.1.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	private Rigidbody m_Rigidbody;

	/// <summary>
	/// Looks the shader property ID up once, so each frame's SetFloat uses an int instead of a
	/// string lookup.
	/// </summary>
	private static class Uniforms
	{
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}

	private void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		// Raises the rigidbody's angular velocity cap to 100 rad/s, so torque can build spin up to
		// that rate.
		m_Rigidbody.maxAngularVelocity = 100f;
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		else if (Input.GetKey(KeyCode.DownArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

		const float kMaxVelocity = 100f;
		float value = -m_Rigidbody.angularVelocity.x / kMaxVelocity;

		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(value, -0.25f, 0.25f));
	}
}
