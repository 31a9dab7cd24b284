using UnityEngine;

/// <summary>
/// Sends OnInputUp, with the pointer's screen position, to the object under the pointer (a ray from
/// the main camera) when the pointer is released.
/// </summary>
public class InputUpSender : MonoBehaviour {
    private void Update() {
        if (!Input.GetMouseButtonUp(0)) return;
        Vector2 position = Input.mousePosition;
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit))
            hit.collider.gameObject.SendMessage("OnInputUp", position, SendMessageOptions.DontRequireReceiver);
    }
}
