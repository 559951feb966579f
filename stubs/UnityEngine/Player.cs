// Stand-in for the Unity player, not the engine: the frame loop (Awake, Start, Update, coroutines),
// scenes built by the host's builders, and a console that reads commands and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string building;
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>Builds a scene additively; its objects wake in the next frame.</summary>
        public static void LoadScene(string name)
        {
            building = name;
            // Unity's SceneManager.LoadScene in its default single mode unloads the open scenes
            // and finishes loading in a later frame. Here the named builder runs at once and the
            // scenes already loaded stay in place. A name with no builder throws
            // KeyNotFoundException.
            try { Scenes[name](); }
            finally { building = null; }
        }

        public static IEnumerable<GameObject> SceneRoots(string name) => roots.Where(r => r.scene == name);
        public static void UnloadScene(string name) => SceneRoots(name).ToList().ForEach(Object.Destroy);

        internal static object Call(object target, string method)
        {
            for (var type = target.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null) return found.Invoke(target, null);
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (coroutine.Step()) _coroutines.Add(coroutine);
            return coroutine;
        }

        static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects)
        {
            return objects.Where(o => o.activeSelf).ToList().SelectMany(o => Active(o.transform.children.Select(c => c.gameObject)).Prepend(o));
        }

        static List<MonoBehaviour> Behaviours() => Active(roots).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame: Awake then Start for what became active, Update, coroutines, then time moves on.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var behaviour in fresh.Where(b => !b.awoken))
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                foreach (var behaviour in fresh.Where(b => b.gameObject.activeInHierarchy))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy)) Call(behaviour, "Update");
            _coroutines.RemoveAll(c => !c.Step());
            Input.down = KeyCode.None;
            // Time.time grows by the fixed 0.02 each frame, whereas Unity advances it by the
            // measured frame time.
            Time.time += Time.deltaTime;
        }

        public static void Wait(float seconds)
        {
            for (var frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
        }

        /// <summary>Every active object of the loaded scenes, depth first: [N] Name, a Text's text, an Image's alpha and fill.</summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            foreach (var gameObject in Active(roots))
            {
                var depth = 0;
                for (var parent = gameObject.transform.parent; parent != null; parent = parent.parent) depth++;
                screen.Append(' ', depth * 2).Append('[').Append(gameObject.id).Append("] ").Append(gameObject.name);
                var text = gameObject.GetComponent<UI.Text>();
                if (text != null) screen.Append(" \"").Append(text.text?.Replace("\n", "\\n")).Append('"');
                var image = gameObject.GetComponent<UI.Image>();
                if (image != null) screen.AppendFormat(CultureInfo.InvariantCulture, " alpha={0:0.00} fill={1:0.00}", image.color.a, image.fillAmount);
                screen.AppendLine();
            }
            return screen.ToString();
        }

        public static GameObject Find(int id) => Active(roots).First(o => o.id == id);

        /// <summary>Loads the scene named (IntroScene when none is), then runs commands until the input ends or quit.</summary>
        public static void Run(string[] args, TextReader input, TextWriter output)
        {
            LoadScene(args.Length > 0 ? args[0] : "IntroScene");
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words[0])
                    {
                        case "wait":
                            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                            break;
                        case "click":
                            Find(int.Parse(words[1])).GetComponent<UI.Button>()?.onClick.Invoke();
                            Frame();
                            break;
                        case "drag":
                            var drag = new EventSystems.PointerEventData { delta = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), 0) };
                            foreach (var handler in Find(int.Parse(words[1])).components.OfType<EventSystems.IEndDragHandler>()) handler.OnEndDrag(drag);
                            Frame();
                            break;
                        case "key":
                            Input.down = Enum.Parse<KeyCode>(words[1]);
                            Frame();
                            break;
                        default:
                            throw new FormatException();
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException)
                {
                    output.WriteLine("? " + line + ": the commands are wait S, click N, drag N DX, key NAME and quit; N is an object's number");
                    continue;
                }
                output.WriteLine("> " + line);
                output.Write(Screen());
            }
        }
    }
}
