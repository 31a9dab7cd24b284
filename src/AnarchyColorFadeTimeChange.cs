using UnityEngine;
using UnityEngine.UI;

public class AnarchyColorFadeTimeChange : MonoBehaviour
{
    public bool isGameobjectUIImage;
    SpriteRenderer _spriteRenderer;
    Image _imageUI;

    public Color colorStart = Color.red;
    public Color colorEnd = Color.red;
    public float duration = 1f;
    public float timeChange = -0.0001f;

    // Start is called before the first frame update
    void Start()
    {
        if (!isGameobjectUIImage)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }
        else
        {
            _imageUI = GetComponent<Image>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // t is read before duration changes, so this frame uses the old value.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        // Shrinks duration every frame at a rate tied to frame count; at -0.0001 and 60 fps it
        // drops 0.006 per second, and stops before it would reach zero.
        if (duration + timeChange > 0f)
        {
            duration += timeChange;
        }
        if (!isGameobjectUIImage)
        {
            _spriteRenderer.color = Color.Lerp(colorStart, colorEnd, t);
        }
        else
        {
            _imageUI.color = Color.Lerp(colorStart, colorEnd, t);
        }


    }
}
