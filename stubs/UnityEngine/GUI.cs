// Stand-in for the engine (not the engine): immediate-mode GUI calls draw nothing; each OnGUI pass
// keeps a list of what was drawn for the host to print and the tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public string name = string.Empty;
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyle() { }
        // A copy; null gives a default style.
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; fontSize = other.fontSize; alignment = other.alignment;
        }
        // The current skin's style of that name.
        public static implicit operator GUIStyle(string styleName) => GUI.skin.GetStyle(styleName);
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" },
            box = new GUIStyle { name = "box" }, toggle = new GUIStyle { name = "toggle" },
            horizontalSlider = new GUIStyle { name = "horizontalslider" }, horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" },
            verticalSlider = new GUIStyle { name = "verticalslider" }, verticalSliderThumb = new GUIStyle { name = "verticalsliderthumb" },
            horizontalScrollbar = new GUIStyle { name = "horizontalscrollbar" }, verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            var all = new[] { label, button, box, toggle, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, horizontalScrollbar, verticalScrollbar };
            var found = all.Concat(customStyles).FirstOrDefault(s => s.name.ToLowerInvariant() == styleName.ToLowerInvariant());
            if (found == null) Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return found ?? new GUIStyle { name = styleName };
        }
    }

    /// <summary>One thing an OnGUI pass drew: its kind, rect, text or texture, style, and the
    /// rotation of GUI.matrix in degrees.</summary>
    public class Drawn
    {
        public string kind, text;
        public Rect rect;
        public Texture texture;
        public GUIStyle style;
        public float rotation;
    }

    public static class GUI
    {
        static GUISkin current;
        static GUISkin defaultSkin = new GUISkin { name = "default" };
        /// <summary>What this frame's OnGUI pass drew (the mouse event's pass, when there is one).</summary>
        public static readonly List<Drawn> drawn = new List<Drawn>();

        public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }
        public static Color backgroundColor { get; set; }
        public static Matrix4x4 matrix { get; set; }

        // Before each OnGUI, as the engine does; a whole reset also renews the default skin.
        internal static void Reset(bool all = true)
        {
            if (all) { defaultSkin = new GUISkin { name = "default" }; drawn.Clear(); }
            current = null;
            backgroundColor = Color.white;
            matrix = Matrix4x4.identity;
        }

        static void Keep(string kind, Rect rect, string text, Texture texture, GUIStyle style) =>
            drawn.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture, style = style, rotation = matrix.rotation });

        // A control that takes the click uses the event up, so no later control takes it too.
        static bool Clicked(Rect rect)
        {
            if (!(Engine.click is Vector2 p && rect.Contains(p))) return false;
            Engine.click = null;
            Event.current.isMouse = false;
            return true;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Keep("Label", position, text, null, style);
        public static void Box(Rect position, string text, GUIStyle style) => Keep("Box", position, text, null, style);
        public static void DrawTexture(Rect position, Texture image) => Keep("Texture", position, null, image, null);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Keep("Texture", position, null, image, null);
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) => Keep("Texture", position, null, image, null);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Keep("Button", position, text, null, style);
            return Clicked(position);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Keep("Toggle", position, text, null, style);
            return Clicked(position) ? !value : value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            Keep("HorizontalSlider", position, null, null, slider);
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
        {
            Keep("VerticalSlider", position, null, null, slider);
            return value;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
        {
            Keep("ScrollView", position, null, null, verticalScrollbar);
            return scrollPosition;
        }

        public static void EndScrollView() { }
    }

    public static class GUILayout
    {
        public static void Label(string text) => GUI.drawn.Add(new Drawn { kind = "Label", text = text });
    }

    public static class GUIUtility
    {
        // Turns GUI.matrix by angle degrees about pivot.
        public static void RotateAroundPivot(float angle, Vector2 pivot) =>
            GUI.matrix = Matrix4x4.Move(pivot) * Matrix4x4.Turn(angle) * Matrix4x4.Move(pivot * -1) * GUI.matrix;
    }
}
