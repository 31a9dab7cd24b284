using UnityEngine;

public class SpinZRandomized : MonoBehaviour {
	
	// How fast should we rotate, and in which direction?
	public float m_spinRate;
	public float minspinRate;
	public float maxspinRate;
	protected void Awake()
	{
		// The sign is chosen by a coin flip, so either spin direction is equally likely.
		m_spinRate = Random.Range(minspinRate, maxspinRate);
		if(Random.value > 0.5f)
			{
			m_spinRate = Random.Range(minspinRate, maxspinRate);
			}
			else{
			m_spinRate = -Random.Range(minspinRate, maxspinRate);
			}
		
		
	}
	
	// Apply the spinning every frame
	protected void Update ()
	{
		// Spin rate is in degrees per second around local Z.
		transform.localEulerAngles = transform.localEulerAngles + Vector3.forward * m_spinRate * Time.deltaTime;
	}
}
