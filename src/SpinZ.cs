using UnityEngine;

/// <summary>
/// Spins the object around local Z at a steady rate.
/// </summary>
[AddComponentMenu("Effects/Spin on Z")]

public class SpinZ : MonoBehaviour {
	
	// How fast should we rotate, and in which direction?
	public float m_spinRate;
	
	
	// Apply the spinning every frame
	protected void Update ()
	{
		// Spin rate is in degrees per second; a negative rate spins the other way.
		transform.localEulerAngles = transform.localEulerAngles + Vector3.forward * m_spinRate * Time.deltaTime;
	}
}
