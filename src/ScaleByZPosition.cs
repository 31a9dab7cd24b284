using UnityEngine;

/// <summary>
/// Scales the object uniformly by its local Z times myNumber each frame; a Z of 0 gives zero scale
/// and a negative Z mirrors it.
/// </summary>
public class ScaleByZPosition : MonoBehaviour
{
    public float myNumber = 1.1f;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // With myNumber 1.1 and Z 2, the scale is 2.2 on every axis.
        transform.localScale = new Vector3(transform.localPosition.z * myNumber, transform.localPosition.z * myNumber, transform.localPosition.z * myNumber);
    }
}
