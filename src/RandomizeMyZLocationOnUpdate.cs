/*
 * Picks a random local Z once on Awake and reapplies it every frame, so X and Y stay free while Z
 * stays pinned.
 */
using UnityEngine;

public class RandomizeMyZLocationOnUpdate : MonoBehaviour
{
    public float minZ = 1f;
    public float maxZ = 100f;
    public float theZ = 999f;

    void Awake()
    {
        theZ = Random.Range(minZ, maxZ);
    }

    void Update()
    {
        Vector3 theVector = transform.localPosition;
        theVector.z = theZ;
        transform.localPosition = theVector;
    }
}
