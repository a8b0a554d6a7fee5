// Stand-in for the Unity engine's UI (UnityEngine.UI): texts, images, buttons and layout groups as
// records of what the game set. No rendering and no layout pass.
using UnityEngine;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;
    }

    public sealed class Image : Behaviour
    {
        static readonly Material defaultMaterial = new Material { name = "Default UI Material" };

        public Sprite sprite;
        public Color color = Color.white;
        public Material material = defaultMaterial;
    }

    public sealed class Button : Behaviour { }

    public sealed class ScrollRect : Behaviour
    {
        /// <summary>
        /// Setting this moves nothing in this stub, unlike Unity's ScrollRect, which scrolls its
        /// content to match.
        /// </summary>
        public float verticalNormalizedPosition = 1;
    }

    public sealed class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }

    public sealed class HorizontalLayoutGroup : Behaviour
    {
        public TextAnchor childAlignment;
        public float spacing;
        public bool childForceExpandWidth = true, childForceExpandHeight = true;
    }

    public sealed class ContentSizeFitter : Behaviour
    {
        public enum FitMode { PreferredSize }

        public FitMode horizontalFit;
    }

    public sealed class LayoutElement : Behaviour
    {
        public float minWidth = -1, preferredWidth = -1, preferredHeight = -1;
    }
}
