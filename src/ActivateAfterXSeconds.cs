using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateAfterXSeconds : MonoBehaviour
{
    // drag gameobject to active into this one
    public GameObject activateThis;

    // how many seconds until you want to activate it? put number below.
    [SerializeField]
    public float afterXSeconds = 0f;

    void Start()
    {
        StartCoroutine(Example());
    }

    IEnumerator Example()
    {
        // Waits in scaled game time, so a zero timeScale stalls it; a delay of 0 still defers
        // activation by one frame.
        yield return new WaitForSeconds(afterXSeconds);
        activateThis.SetActive(true);

    }
}
