// Stand-in for the engine's player loop and for the hooks the host (the example) calls: the scene
// registry, prefabs, Instantiate and Destroy, the frame (Start, Update, Invoke, physics, mouse
// messages, destroys, scene loads), the player's input and the output lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", pendingScene;

        /// <summary>Where print, sounds, URLs, the phone and the ad write their lines.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>The host's builder for each scene name, run when that scene loads.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void Print(object message) { Output.WriteLine(message); }

        internal static void Error(string where, Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            if (where == null)
            {
                var frame = new StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Game");
                MethodBase m = frame?.GetMethod() ?? e.TargetSite;
                where = m?.DeclaringType?.Name + "." + m?.Name;
            }
            Print("error: " + where + ": " + e.Message);
        }

        /// <summary>An object kept outside the scene: no Find sees it and no loop runs it.</summary>
        public static GameObject Prefab(string name, GameObject parent = null)
        {
            var go = new GameObject(name, true);
            if (parent != null) go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>A scene object by name, shown or not.</summary>
        public static GameObject FindAny(string name) { return objects.FirstOrDefault(o => !o.destroyed && o.name == name); }
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed && o.activeInHierarchy); } }

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void Load(string scene)
        {
            pendingScene = scene;
            EndOfFrame();
        }

        /// <summary>Runs frames for the given seconds of play (60 a second).</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance();
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour b in current)
                if (!b.started && !b.Dead && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in current)
                if (b.started && !b.Dead && b.isActiveAndEnabled) Call(b, "Update");
            RunInvokes();
            // The physics steps by a fixed time, as often as the game time reached allows.
            for (; Time.fixedTime + Physics2D.Fixed <= Time.exactTime + 1e-6; Time.fixedTime += Physics2D.Fixed) Physics2D.Step(Physics2D.Fixed);
            // Mouse messages come after Update here, while Unity sends OnMouseDown and OnMouseOver
            // before Update.
            MouseMessages(current);
            EndOfFrame();
            Input.EndFrame();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Sends a message to a behaviour, if it has that method; a throw is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object argument = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (Exception e) { Error(b.GetType().Name + "." + name, e); }
        }

        internal static void SendMessage(GameObject go, string name, object argument)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.Dead) Call(b, name, argument);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float rate)
        {
            if (Method(owner.GetType(), method) == null)
            {
                // Printed like Unity's log line for an Invoke whose method does not exist, and
                // nothing is scheduled.
                Print("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.exactTime + time, rate = rate });
        }

        static void RunInvokes()
        {
            while (true)
            {
                invokes.RemoveAll(i => i.owner.Dead);
                Invocation next = null;
                foreach (Invocation i in invokes)
                    if (i.due <= Time.exactTime + 1e-9 && (next == null || i.due < next.due)) next = i;
                if (next == null) return;
                if (next.rate > 0f) next.due += next.rate;
                else invokes.Remove(next);
                Call(next.owner, next.method);
            }
        }

        static void MouseMessages(MonoBehaviour[] current)
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
            foreach (MonoBehaviour b in current)
            {
                if (b.Dead || !b.isActiveAndEnabled || (Method(b.GetType(), "OnMouseOver") == null && Method(b.GetType(), "OnMouseDown") == null)) continue;
                if (!b.gameObject.components.Any(c => c is Collider2D col && !col.Dead && col.OverlapPoint(point))) continue;
                if (Input.GetMouseButtonDown(0)) Call(b, "OnMouseDown");
                Call(b, "OnMouseOver");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            obj.doomed = true;
            toDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var batch = new List<Object>(toDestroy);
                toDestroy.Clear();
                Remove(batch);
            }
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            Remove(objects.Cast<Object>().ToList());
            invokes.Clear();
            activeScene = scene;
            Time.levelStart = Time.exactTime;
            Scenes[scene]();
        }

        static void AddTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, into);
        }

        /// <summary>Destroys objects (with their children) and components: OnDisable and OnDestroy first, then they are gone.</summary>
        static void Remove(List<Object> batch)
        {
            var gos = new List<GameObject>();
            var comps = new List<Component>();
            foreach (Object o in batch)
            {
                if (o.destroyed) continue;
                if (o is GameObject go) AddTree(go, gos);
                else comps.Add((Component)o);
            }
            gos = gos.Distinct().ToList();
            comps.AddRange(gos.SelectMany(g => g.components));
            foreach (Component c in comps.Distinct().ToList())
                if (c is MonoBehaviour b && !c.destroyed)
                {
                    if (b.enabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
            foreach (Component c in comps)
            {
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
                if (c is MonoBehaviour b) behaviours.RemoveAll(x => ReferenceEquals(x, b));
            }
            foreach (GameObject go in gos)
            {
                go.destroyed = true;
                go.transform.SetParent(null);
            }
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Copies an object, its children and each component with its field values; references to
        /// parts of the original point at the copy's parts.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component made;
                if (c is Transform t)
                {
                    made = c is RectTransform ? new RectTransform() : new Transform();
                    made.gameObject = copy;
                    ((Transform)made).CopyPose(t);
                    copy.components[0] = made;
                }
                else
                {
                    made = (Component)Activator.CreateInstance(c.GetType());
                    made.gameObject = copy;
                    copy.components.Add(made);
                    if (made is MonoBehaviour b) behaviours.Add(b);
                }
                map[c] = made;
            }
            if (parent != null) copy.transform.SetParent(parent);
            foreach (Transform child in original.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // The player's input for the coming frame.
        public static void Pointer(Vector2 screen, bool down, bool held, bool up)
        {
            Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
            Input.down = down;
            Input.held = held;
            Input.up = up;
        }

        public static void Wheel(float delta) { Input.wheel = delta; }
        public static void Touches(params Touch[] touches) { Input.touches = touches; }
    }
}
