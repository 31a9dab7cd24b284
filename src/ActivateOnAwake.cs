using UnityEngine;

public class ActivateOnAwake : MonoBehaviour
{
    // drag gameobject to active into this one
    public GameObject activateThis;

    void Awake()
    {
        // Runs in Awake, so the target is active before any Start in the scene.
        activateThis.SetActive(true);
    }
}
