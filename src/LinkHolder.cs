using UnityEngine;

public class LinkHolder : MonoBehaviour {

	/// <summary>
	/// Holds strings for the inspector only; nothing here reads them.
	/// </summary>
	[SerializeField] protected string[] usefulLinks;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
