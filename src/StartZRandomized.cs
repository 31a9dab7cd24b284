/*
 * Start adds one random z turn to the local rotation: a magnitude from minZ to maxZ times
 * mysteryMultiplier, with a 50/50 sign, scaled by that frame's deltaTime.
 */
using UnityEngine;

public class StartZRandomized : MonoBehaviour {
	
	// How fast should we rotate, and in which direction?
	public float m_ZRotate;
	public float minZ;
	public float maxZ;
	public float mysteryMultiplier = 1;
	protected void Start()
	{
	
			if(Random.value > 0.5f)
			{
			m_ZRotate = Random.Range(minZ, maxZ) * mysteryMultiplier;
			}
			else{
			m_ZRotate = -Random.Range(minZ, maxZ) * mysteryMultiplier;
			}
		
	
		transform.localEulerAngles = transform.localEulerAngles + Vector3.forward * m_ZRotate * Time.deltaTime;
		
	}
}
