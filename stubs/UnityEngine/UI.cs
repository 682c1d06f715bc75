// Stand-in for the Unity engine's UI (not Unity's code): images and texts on rectangles; nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        public Sprite sprite;
        public Type type;
        float _fillAmount = 1f;

        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }

        /// <summary>Sizes the rectangle to the sprite's pixels.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    /// <summary>Lets a graphic accept or refuse a pointer hit at a screen point.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
