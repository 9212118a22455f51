// Stand-in for Unity's UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage, Mask, Shadow,
// Outline): components that hold what they show; nothing is drawn.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = new Color(1, 1, 1, 1);
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string content = "";

        public virtual string text
        {
            get { return content; }
            set { content = value ?? ""; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public float lineSpacing { get; set; } = 1f;

        // Widest line of the text: half the font size for narrow characters, the full size for wide ones.
        public float preferredWidth
        {
            get
            {
                float width = 0;
                foreach (string line in content.Split('\n'))
                {
                    width = System.Math.Max(width, LineWidth(line));
                }
                return width;
            }
        }

        // Rows of the text, a line wrapping at the rectangle's width when wrapping is on.
        public float preferredHeight
        {
            get
            {
                float boxWidth = rectTransform != null ? rectTransform.rect.width : 0;
                int rows = 0;
                foreach (string line in content.Split('\n'))
                {
                    float width = LineWidth(line);
                    rows += horizontalOverflow == HorizontalWrapMode.Wrap && boxWidth > 0 && width > boxWidth ? (int)System.Math.Ceiling(width / boxWidth) : 1;
                }
                return rows * fontSize * lineSpacing;
            }
        }

        float LineWidth(string line)
        {
            float width = 0;
            foreach (char c in line)
            {
                width += c < 0x2E80 ? fontSize * 0.5f : fontSize;
            }
            return width;
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1f;
        public float alphaHitTestMinimumThreshold { get; set; }

        // The rectangle takes the size of the sprite's pixels.
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
            }
        }

        /// <summary>
        /// Returns the plain rect here; Unity snaps it to the pixel grid when the canvas is pixel
        /// perfect.
        /// </summary>
        public Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Mask : MonoBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }

    public class Outline : Shadow
    {
    }
}
