using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On Start, waits afterXSeconds of scaled game time, then deactivates deactivateThis.
/// </summary>
public class DeActivateAfterXSeconds : MonoBehaviour
{
    public GameObject deactivateThis;
    [SerializeField]
    public float afterXSeconds;
    void Start()
    {
        StartCoroutine(Example());
    }
    IEnumerator Example()
    {
        yield return new WaitForSeconds(afterXSeconds);
        deactivateThis.SetActive(false);
    }
}
