using System.Collections;
using UnityEngine;

public class Blink : MonoBehaviour
{
    SpriteRenderer _spriteRenderer;
    public Color colorStart = new Color(1f, 1f, 1f, 1f);
    public Color colorEnd = new Color(1f, 1f, 1f, 1f);
    public float duration = 0.1f;
    // how many seconds before start blinking?
    public float startBlinking = 3.5f;
    // for how many seconds to blink?
    public float blinkThisLong = 1.5f;

    // Start is called before the first frame update
    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        // Started in Awake, so the delay counts from object creation.
        StartCoroutine(blinkManager());
    }

    // Update is called once per frame
    private void Update()
    {
        float t = Mathf.PingPong(Time.time, duration) / duration;
        _spriteRenderer.color = Color.Lerp(colorStart, colorEnd, t);
       }

    IEnumerator blinkManager()
    {
        yield return new WaitForSeconds(startBlinking);
        colorStart = new Color(1f, 1f, 1f, 1f);
        // Only alpha changes, so the sprite fades between opaque and clear.
        colorEnd = new Color(1f, 1f, 1f, 0f);
        yield return new WaitForSeconds(blinkThisLong);
        // Equal colours end blinking; the Lerp still runs each frame but keeps the sprite opaque.
        colorStart = new Color(1f, 1f, 1f, 1f);
        colorEnd = new Color(1f, 1f, 1f, 1f);
    }
    
}
