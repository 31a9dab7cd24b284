/*
 * Start places amount copies of prefab evenly on a circle of radius offsetAmount, starting along
 * this object's up direction and turning about its forward axis, parented to parent or else to
 * this object.
 */
using UnityEngine;

class SpawnAround : MonoBehaviour
{
	public GameObject prefab;
	public Transform parent;
	public int amount = 8;
	public float offsetAmount = 1.0f;
	void Start()
	{
		// The step between copies; the default 8 gives 45 degrees.
		var angle = 360.0f / amount;
		Quaternion rotation = Quaternion.AngleAxis(angle, transform.forward);
		Quaternion currentRotation = Quaternion.identity;
		
		for(int i = 0; i < amount; ++i)
		{
			Vector3 offset = currentRotation * (transform.up * offsetAmount);
			if(parent == null){
				GameObject instance = Instantiate(prefab, transform.position + offset, Quaternion.identity);
				instance.transform.parent = transform;
			}
			else{
				GameObject instance = Instantiate(prefab, parent.position + offset, Quaternion.identity);
				instance.transform.parent = parent;
			}
			currentRotation *= rotation;
		}
	}
}
