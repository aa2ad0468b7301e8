// Stand-in for the Unity player's part (no Unity counterpart in the scripts): the scene, the frame loop and
// lifecycle calls (Awake, Start, Update found by name through reflection, private ones too, in base classes too),
// coroutines, deferred Destroy and scene loads, and the host-facing control API: scenes, frames, clicks, drags,
// keys and the `show` print. Exceptions thrown from game code called here are printed and counted, and the frame
// goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        const double FrameTime = 1.0 / 30.0;
        const double Epsilon = 1e-4;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();   // awoken, in awake order
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int frame;
        static KeyCode keyTyped;
        internal static KeyCode keyDown;
        internal static string pendingScene;

        /// <summary>Exceptions printed so far (from Awake, Start, Update, coroutines, tweens, listeners, drag handlers).</summary>
        public static int ExceptionCount { get; set; }

        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static double Now { get { return frame * FrameTime; } }

        // ---------------------------------------------------------------- scenes and frames

        /// <summary>build() creates the scene's root objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>At once: destroys every root object, then builds the scene registered under name.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new InvalidOperationException("No scene registered as " + name);
            foreach (GameObject root in roots.ToArray()) MarkDestroyed(root);
            roots.Clear();
            pendingDestroys.Clear();
            ForgetDestroyed();
            build();
        }

        /// <summary>One frame of 1/30 s: Starts, Updates, coroutines, tweens, then Destroys and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            keyDown = keyTyped;
            keyTyped = KeyCode.None;

            for (int i = 0; i < live.Count; i++)   // components woken during Start are started too
            {
                MonoBehaviour b = live[i];
                if (!b.started && Runs(b)) { b.started = true; CallLifecycle(b, "Start"); }
            }
            foreach (MonoBehaviour b in live.ToArray())
                if (b.started && Runs(b)) CallLifecycle(b, "Update");
            RunCoroutines();
            TweenRunner.Step();
            FlushDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Call(() => LoadScene(scene));
            }
            keyDown = KeyCode.None;
        }

        /// <summary>Frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - Epsilon);
            for (int i = 0; i < frames; i++) Frame();
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // ---------------------------------------------------------------- lifecycle

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                live.Add(b);
                CallLifecycle(b, "Awake");
            }
        }

        /// <summary>Awake for the components of an active scene object and its active children not yet awoken.</summary>
        internal static void WakeTree(GameObject g)
        {
            if (g.prefab || g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) Wake(c);
            foreach (Transform child in g.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static void CallLifecycle(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, false);
            if (m != null) Call(() => { if (m.Invoke(b, null) is IEnumerator routine) StartCoroutine(b, routine); });
        }

        /// <summary>The instance method of that name, public or private, declared in the type or a base type.</summary>
        static MethodInfo FindMethod(Type type, string name, bool oneParameter)
        {
            if (methods.TryGetValue((type, name, oneParameter), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition
                        && (m.GetParameters().Length == 0 || oneParameter && m.GetParameters().Length == 1));
            methods[(type, name, oneParameter)] = found;
            return found;
        }

        /// <summary>Calls the method of that name on each component of target (iTween's callbacks), with arg when it takes one.</summary>
        internal static void SendMessage(GameObject target, string name, object arg)
        {
            if (target == null) return;
            foreach (Component c in target.components.ToArray())
            {
                MethodInfo m = FindMethod(c.GetType(), name, true);
                if (m == null) continue;
                ParameterInfo[] parameters = m.GetParameters();
                Call(() => m.Invoke(c, parameters.Length == 0 ? null : new[] { ConvertArgument(arg, parameters[0].ParameterType) }));
            }
        }

        static object ConvertArgument(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(Vector3) && value is Vector2 v2) return (Vector3)v2;
            if (type == typeof(Vector2) && value is Vector3 v3) return (Vector2)v3;
            return Convert.ChangeType(value, type);
        }

        /// <summary>Runs game code; an exception is printed with its stack and counted, and the caller goes on.</summary>
        internal static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine(e);
            ExceptionCount++;
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj is null || obj.destroyed || obj is Transform || pendingDestroys.Any(o => ReferenceEquals(o, obj))) return;
            pendingDestroys.Add(obj);
        }

        static void FlushDestroys()
        {
            foreach (Object obj in pendingDestroys.ToArray())
            {
                if (obj is GameObject g && !g.destroyed)
                {
                    Transform parent = g.transform.parentT;
                    if (parent is null) roots.Remove(g);
                    else parent.children.Remove(g.transform);
                    MarkDestroyed(g);
                }
                else if (obj is Component c && !c.destroyed)
                {
                    c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));   // game classes may override Equals
                    c.destroyed = true;
                }
            }
            pendingDestroys.Clear();
            ForgetDestroyed();
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        static void ForgetDestroyed()
        {
            live.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(r => r.owner.destroyed);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds until the clock has passed it,
        /// a nested IEnumerator runs first.</summary>
        static void Step(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.afterFrame = frame;
                    co.until = top.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed) co.done = true;
                if (!co.done && frame > co.afterFrame && Now + Epsilon >= co.until) Step(co);
            }
            coroutines.RemoveAll(r => r.done);
        }

        // ---------------------------------------------------------------- host control

        /// <summary>Names from a root, '/' between; '#N' is the N-th child (counting all). Null unless active.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Split('/');
            GameObject g = Pick(roots, parts[0], true);
            for (int i = 1; i < parts.Length && !(g is null); i++)
                g = Pick(g.transform.children.Select(t => t.gameObject).ToList(), parts[i], true);
            return !(g is null) && g.activeInHierarchy ? g : null;
        }

        /// <summary>'#N' is the N-th; a name is the first (active, when activeOnly) object with it.</summary>
        internal static GameObject Pick(IList<GameObject> list, string part, bool activeOnly)
        {
            if (part.StartsWith("#") && int.TryParse(part.Substring(1), out int n))
                return n >= 0 && n < list.Count ? list[n] : null;
            return list.FirstOrDefault(g => g.name == part && (g.activeSelf || !activeOnly));
        }

        /// <summary>Clicks the Button at path (ignored while not interactable), then runs one frame.
        /// False, and no frame, when there is no active, enabled Button there.</summary>
        public static bool Click(string path)
        {
            GameObject g = Find(path);
            Button button = g == null ? null : g.GetComponent<Button>();
            if (button == null || !button.enabled) return false;
            if (button.interactable) button.onClick.Invoke();
            Frame();
            return true;
        }

        /// <summary>Drags across the objects at paths, in order, then runs one frame. False, and no frame, when a path
        /// finds no active object or the first has no enabled drag handler at or above it.</summary>
        public static bool Drag(params string[] paths)
        {
            List<GameObject> objects = paths.Select(Find).ToList();
            if (objects.Count == 0 || objects.Any(o => o is null)) return false;
            MonoBehaviour handler = DragHandler(objects[0]);
            if (handler == null) return false;

            PointerEventData data = new PointerEventData();
            data.position = objects[0].transform.position;
            data.pointerCurrentRaycast.gameObject = objects[0];
            SendDrag(handler, data, 0);
            foreach (GameObject o in objects)
            {
                Vector2 position = o.transform.position;
                data.delta = position - data.position;
                data.position = position;
                data.pointerCurrentRaycast.gameObject = o;
                SendDrag(handler, data, 1);
            }
            SendDrag(handler, data, 2);
            Frame();
            return true;
        }

        /// <summary>A one-step horizontal drag of dx on the drag handler at or above path, then one frame.</summary>
        public static bool Swipe(string path, float dx)
        {
            GameObject g = Find(path);
            MonoBehaviour handler = g == null ? null : DragHandler(g);
            if (handler == null) return false;

            PointerEventData data = new PointerEventData();
            data.position = g.transform.position;
            data.pointerCurrentRaycast.gameObject = g;
            SendDrag(handler, data, 0);
            data.delta = new Vector2(dx, 0f);
            data.position = data.position + data.delta;
            SendDrag(handler, data, 1);
            SendDrag(handler, data, 2);
            Frame();
            return true;
        }

        static MonoBehaviour DragHandler(GameObject g)
        {
            for (Transform t = g.transform; !(t is null); t = t.parentT)
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour b && b.enabled && (c is IBeginDragHandler || c is IDragHandler || c is IEndDragHandler))
                        return b;
            return null;
        }

        static void SendDrag(MonoBehaviour handler, PointerEventData data, int phase)
        {
            if (handler.destroyed || !handler.enabled) return;
            if (phase == 0 && handler is IBeginDragHandler begin) Call(() => begin.OnBeginDrag(data));
            if (phase == 1 && handler is IDragHandler drag) Call(() => drag.OnDrag(data));
            if (phase == 2 && handler is IEndDragHandler end) Call(() => end.OnEndDrag(data));
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void Key(KeyCode key) { keyTyped = key; }

        /// <summary>
        /// The active objects under path (all roots when null), one a line, two spaces of indent per depth, the name,
        /// then for each component with something to show: " | Text \"...\"", " | Image (r, g, b, a)[ sprite NAME]",
        /// " | Button[ (not interactable)]", " | AudioSource CLIP|none[ muted]". Null when path finds no active object.
        /// </summary>
        public static string Show(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (GameObject root in roots.ToArray()) ShowObject(sb, root, 0);
                return sb.ToString();
            }
            GameObject g = Find(path);
            if (g is null) return null;
            ShowObject(sb, g, 0);
            return sb.ToString();
        }

        static void ShowObject(StringBuilder sb, GameObject g, int depth)
        {
            if (!g.activeSelf) return;
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (Component c in g.components)
            {
                if (c is Text text)
                    sb.Append(" | Text \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
                else if (c is Image image)
                {
                    Color32 colour = image.color;
                    sb.Append(" | Image (").Append(colour.r).Append(", ").Append(colour.g).Append(", ")
                      .Append(colour.b).Append(", ").Append(colour.a).Append(')');
                    Sprite sprite = image.overrideSprite != null ? image.overrideSprite : image.sprite;
                    if (sprite != null) sb.Append(" sprite ").Append(sprite.name);
                }
                else if (c is Button button)
                    sb.Append(button.interactable ? " | Button" : " | Button (not interactable)");
                else if (c is AudioSource audio)
                    sb.Append(" | AudioSource ").Append(audio.clip != null ? audio.clip.name : "none").Append(audio.mute ? " muted" : "");
            }
            sb.Append('\n');
            foreach (Transform child in g.transform.children.ToArray()) ShowObject(sb, child.gameObject, depth + 1);
        }
    }
}
