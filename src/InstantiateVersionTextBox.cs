/*
 * Spawns the prefab at start and parents it under a scene object found by name.
 */
using UnityEngine;

public class InstantiateVersionTextBox : MonoBehaviour
{
	public GameObject myPrefab;

	void Start(){
		
		GameObject go = Instantiate(myPrefab, transform.position - Vector3.forward, Quaternion.identity);
		go.transform.parent=GameObject.Find("Instantiate Version Text Box Here").transform;
		// Reparenting keeps the world scale, so the local scale is reset to one afterward.
		go.transform.localScale = new Vector3(1,1,1);
		
	}
}
