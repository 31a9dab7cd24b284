using UnityEngine;

/// <summary>
/// All this really does is ensure that this object doesn't get destroyed between level loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    /// <summary>
    /// Called when the level initially loads.
    /// </summary>
    private void Start()
    {
        // Call the static Unity methodology.
        DontDestroyOnLoad(gameObject);
    }
}
