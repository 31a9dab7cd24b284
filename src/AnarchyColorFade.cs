/*
 * Swings a SpriteRenderer or UI Image color back and forth between two colors each frame; the flag
 * picks which component Start fetches and Update sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnarchyColorFade : MonoBehaviour
{
    public bool isGameobjectUIImage;
    SpriteRenderer _spriteRenderer;
    Image _imageUI;

    public Color colorStart = Color.red;
    public Color colorEnd = Color.red;
    public float duration = 1f;
    // Start is called before the first frame update
    void Start()
    {
        if (!isGameobjectUIImage)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }else{
            _imageUI = GetComponent<Image>();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // t climbs from 0 to 1 over duration seconds, then falls back; with duration 2 at
        // Time.time 3, PingPong gives 1, so t is 0.5.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        if (!isGameobjectUIImage)
        {
            _spriteRenderer.color = Color.Lerp(colorStart, colorEnd, t);
        }else{
            _imageUI.color = Color.Lerp(colorStart, colorEnd, t);
        }
        

       }
    
}
