/*
 * Shows a title card, steps through the messages on clicks, then loads scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    [SerializeField]
    protected SpriteRenderer titleCardSprite;
    [SerializeField]
    protected string[] messages;
    [SerializeField]
    protected TextMesh textMesh;

    IEnumerator Start()
    {
        textMesh.text = string.Empty;
        yield return new WaitForSeconds(0.50f);
        // Waits for a frame on which the left mouse button goes down; that press also sets anyKey,
        // so a click alone advances.
        while (!Input.anyKey || !Input.GetMouseButtonDown(0))
            yield return 0;
        titleCardSprite.enabled = false;
        for (int i = 0; i < messages.Length; i++)
        {
            textMesh.text = messages[i];
            yield return new WaitForSeconds(0.25f);
            while (!Input.anyKey || !Input.GetMouseButtonDown(0))
                yield return 0;
        }
        yield return new WaitForSeconds(0.50f);
        SceneManager.LoadScene(1);
    }
}
