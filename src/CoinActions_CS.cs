using UnityEngine;

/// <summary>
/// Pulls this rigidbody toward a Magnet-tagged trigger it has entered, or pushes it away when
/// magnetDirection is -1. When looseMagnet is false, the pull continues after the coin leaves the
/// trigger.
/// </summary>
public class CoinActions_CS : MonoBehaviour {
	private Transform trans;
	private Rigidbody thisRd;
	private Transform magnetTrans;
	private bool magnetInZone;
	public float magnetStrength = 5; //pull the coin closer together if they are not clumped together
	public float distanceStretch = 10f;
	public int magnetDirection = 1;
	public bool looseMagnet = true;
	
	void Awake () {
		trans = transform;
		thisRd = trans.GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () {
		if (magnetInZone) {
			//Find Direction
			Vector3 magDir = magnetTrans.position - trans.position;
			
			//Find Distance
			float magDist = Vector3.Distance(magnetTrans.position , trans.position);
			// The direction vector is not normalized and its length equals magDist, so force
			// magnitude stays distanceStretch × magnetStrength. With the defaults, distance 2
			// gives 25 × 2 = 50 and distance 5 gives 10 × 5 = 50.
			float attraction = distanceStretch / magDist * magnetStrength;
			thisRd.AddForce(attraction  * (magDir * magnetDirection) , ForceMode.Force);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if (other.tag == "Magnet") {
			magnetTrans = other.transform;
			magnetInZone = true;
		}
	}
	
	void OnTriggerExit(Collider other){
		if (other.tag == "Magnet") {
			if (looseMagnet == true){
				magnetInZone = false;
			}
		}
	}
}
