/*
 * Sets a uniform random scale once on start, between minScale and maxScale, replacing any authored
 * scale.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour
{
    private float randomScale;
    public float minScale = 0.85f;
    public float maxScale = 1.15f;

    // Use this for initialization
    void Start ()
    {
        randomScale = Random.Range(minScale, maxScale);

        transform.localScale = new Vector3(randomScale, randomScale, randomScale);
    }
}
