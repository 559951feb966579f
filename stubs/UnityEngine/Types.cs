// Stand-in for the Unity engine (UnityEngine), not the engine: the value types, assets, time, input,
// attributes, UI components and player record that the project's scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    /// <summary>Game time: each frame advances a fixed step, so runs are the same every time.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        internal static float time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Only None and Escape exist here, while Unity's KeyCode names every key, so Enum.Parse of any
    /// other key name throws ArgumentException.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public class ScriptableObject : Object { }
    /// <summary>
    /// CanvasGroup has no members here, unlike Unity's, which carries alpha, interactable and
    /// blocksRaycasts.
    /// </summary>
    public class CanvasGroup : Component { }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Player.Assets.TryGetValue(path, out var asset) ? asset as T : null;
    }

    /// <summary>The player's record: in memory, filled at first use from PlayerPrefs.txt (lines key=value) when it exists.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> _values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, int>();
                foreach (var line in File.Exists("PlayerPrefs.txt") ? File.ReadAllLines("PlayerPrefs.txt") : new string[0])
                {
                    var pair = line.Split('=', 2);
                    if (pair.Length == 2 && int.TryParse(pair[1], out var value)) _values[pair[0].Trim()] = value;
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        /// <summary>
        /// SetInt changes only the in-memory table; unlike Unity's PlayerPrefs, which saves its
        /// values, nothing here writes PlayerPrefs.txt back.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value;
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 delta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        /// <summary>Listeners are added at run time, as Unity's are: a clone gets none of the original's.</summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> _listeners = new List<Action>();
            public void AddListener(Action call) => _listeners.Add(call);
            public void RemoveListener(Action call) => _listeners.Remove(call);
            public void Invoke() { foreach (var call in _listeners.ToArray()) call(); }
        }
    }
}
