// Stand-in for UnityEngine.UI's Graphic, Text, Image and RawImage (the Unity engine is not here):
// plain stored values (text, color, sprite, texture, material), nothing is drawn. SetNativeSize
// sizes the RectTransform to the sprite or texture as Unity does.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color colorValue = Color.white;
        Material materialValue;

        public Color color { get { return colorValue; } set { colorValue = value; } }
        public Material material { get { return materialValue; } set { materialValue = value; } }
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform)); }
        }

        public virtual void SetNativeSize() { }

        internal void SetSize(float width, float height)
        {
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(width, height);
        }
    }

    public class Text : Graphic
    {
        string textValue = "";

        public string text { get { return textValue; } set { textValue = value; } }
    }

    public class Image : Graphic
    {
        Sprite spriteValue;

        public Sprite sprite { get { return spriteValue; } set { spriteValue = value; } }

        // The canvas's reference of 100 pixels per unit, as in Unity.
        public override void SetNativeSize()
        {
            if (spriteValue == null) return;
            float scale = 100f / spriteValue.pixelsPerUnit;
            SetSize(spriteValue.textureRect.width * scale, spriteValue.textureRect.height * scale);
        }
    }

    public class RawImage : Graphic
    {
        Texture textureValue;

        public Texture texture { get { return textureValue; } set { textureValue = value; } }

        public override void SetNativeSize()
        {
            if (textureValue != null) SetSize(textureValue.width, textureValue.height);
        }
    }
}
