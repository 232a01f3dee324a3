// Stand-in for the Unity engine's immediate-mode GUI and uGUI text types (UnityEngine,
// UnityEngine.UI), headless: each pass records what it draws, and input that the host sends
// reaches the matching control in the next pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            alignment = other.alignment;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    /// <summary>A layout hint; the headless GUI lays nothing out.</summary>
    public class GUILayoutOption { }

    /// <summary>One control drawn in an OnGUI pass.</summary>
    public class GuiControl
    {
        public string Kind;
        public string Text;
        public string Value;
        public Rect? Rect;
        public override string ToString()
        {
            return Kind + " \"" + Text + "\"" + (Value != null ? " = " + Value : "") + (Rect.HasValue ? " " + Rect.Value : "");
        }
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin current = defaultSkin;
        public static bool changed;
        internal static List<GuiControl> drawn = new List<GuiControl>();
        internal static string clickText, typeLabel, typeText;
        internal static int clickIndex, clickSeen;

        public static GUISkin skin
        {
            get { return current; }
            set { current = value ?? defaultSkin; }
        }

        internal static void Record(string kind, string text, string value = null, Rect? rect = null)
        {
            drawn.Add(new GuiControl { Kind = kind, Text = text, Value = value, Rect = rect });
        }

        internal static bool Clicked(string text)
        {
            if (clickText == null || text != clickText || ++clickSeen != clickIndex) return false;
            clickText = null;
            return true;
        }

        internal static string Typed(string text, int maxLength)
        {
            GuiControl before = drawn.Count > 0 ? drawn[drawn.Count - 1] : null;
            if (typeLabel != null && before != null && before.Kind == "label" && before.Text == typeLabel)
            {
                text = typeText;
                typeLabel = null;
                changed = true;
            }
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }

        /// <summary>
        /// The style is ignored and nothing is drawn, unlike Unity, which draws the label with the
        /// style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, null, position); }
        public static void Box(Rect position, string text) { Record("box", text, null, position); }
    }

    public static class GUILayout
    {
        /// <summary>
        /// The width is ignored, so the option carries nothing, while Unity's option fixes the
        /// control's width.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Record("button", text);
            return GUI.Clicked(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Clicked(text))
            {
                value = !value;
                GUI.changed = true;
            }
            GUI.Record("toggle", text, value ? "on" : "off");
            return value;
        }

        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            text = GUI.Typed(text ?? "", maxLength);
            GUI.Record("textfield", text);
            return text;
        }

        /// <summary>
        /// Space, FlexibleSpace and the Begin and End calls below do nothing here, so no layout
        /// groups, areas or spacing exist.
        /// </summary>
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        /// <summary>
        /// Returns the position unchanged because nothing scrolls here, while Unity returns the
        /// position as moved by the user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
        /// <summary>True while the host has given this field the focus.</summary>
        public bool isFocused { get { return Host.Focused == this; } }
    }
}
