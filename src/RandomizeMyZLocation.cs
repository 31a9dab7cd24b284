/*
 * On Awake, sets local position to a random Z in [minZ, maxZ] and zeroes local X and Y.
 */
using UnityEngine;

public class RandomizeMyZLocation : MonoBehaviour
{
    public float minZ = 1f;
    public float maxZ = 100f;

    void Awake ()
    {
        transform.localPosition = new Vector3(0, 0, Random.Range(minZ, maxZ));
    }
}
