// Stand-in for the Unity engine: DefaultControls, which makes the standard UI elements in code.
namespace UnityEngine.UI
{
    public static class DefaultControls
    {
        /// <summary>The sprites and font the new elements use.</summary>
        public struct Resources
        {
            public Sprite standard;
            public Sprite background;
            public Sprite inputField;
            public Sprite knob;
            public Sprite checkmark;
            public Sprite dropdown;
            public Sprite mask;
        }

        /// <summary>A new "Image" object: a 100x100 RectTransform with an Image.</summary>
        public static GameObject CreateImage(Resources resources)
        {
            var go = new GameObject("Image");
            var rt = go.AddComponent<RectTransform>();
            rt.sizeDelta = new Vector2(100f, 100f);
            go.AddComponent<Image>();
            return go;
        }
    }
}
