// Stand-in for the Unity engine's run-time: scenes, the frame loop, messages, coroutines, Invoke,
// Instantiate and Destroy, in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double until;
        internal WWW download;
        internal int frame;
        internal bool done, endOfFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    internal static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed 0.02 seconds in this stub, unlike Unity, where
        /// Time.deltaTime is the real, varying length of the previous frame.
        /// </summary>
        internal const float deltaTime = 0.02f;
        internal static double time;
        internal static int frame;
        internal static bool loading, quit, drawing;
        internal static string sceneName = "";
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(string name, Action setup)> scenes = new List<(string, Action)>();
        internal static int? pendingScene;
        internal static void Print(string line) => Console.WriteLine(line);

        /// <summary>Ends every object and timer, as a new start of the player would find things.</summary>
        internal static void Reset()
        {
            foreach (var go in live.ToList()) MarkDestroyed(go);
            live.Clear(); kept.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            time = 0; frame = 0; quit = false; pendingScene = null; sceneName = "";
            Input.Clear();
            UI.InputField.focused = null;
            Android.pickerOpen = false;
            Physics2D.pairs.Clear();
            PlayerPrefs.loaded = false;
        }

        internal static void RequestScene(int index) => pendingScene = index;

        internal static void RequestScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Print($"log: Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            else pendingScene = index;
        }

        internal static void LoadScene(int index)
        {
            foreach (var go in live.ToList())
                if (!kept.Contains(go.transform.root.gameObject)) MarkDestroyed(go);
            live.RemoveAll(g => g.destroyed);
            sceneName = scenes[index].name;
            Print("scene: " + sceneName);
            loading = true;
            try { scenes[index].setup(); }
            finally { loading = false; }
            foreach (var go in live.ToList()) if (go.transform.parent is null && go.activeInHierarchy) Awaken(go);
        }

        /// <summary>Awake for each script of an object that has just become active, children included.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Send(mb, "Awake"); }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
            return methods[(type, name, arity)] = found;
        }

        /// <summary>Calls a message by its exact name; an exception is logged and the frame goes on.</summary>
        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var method = Find(mb.GetType(), name, args.Length);
            if (method == null) return false;
            try
            {
                if (method.Invoke(mb, args) is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e) => Print($"log: {e.GetType().Name}: {e.Message}");

        /// <summary>Sends a message to every script of a live object, as the Android side's UnitySendMessage does.</summary>
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (var mb in Behaviours().ToList()) if (mb.gameObject.activeInHierarchy) Send(mb, name, args);
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() => live.SelectMany(g => g.components.OfType<MonoBehaviour>());

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            c.until = 0; c.download = null; c.endOfFrame = false;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                LogException(e);
                c.done = true;
                return;
            }
            // Only these three yield values wait in this stub; any other value, a yielded
            // Coroutine included, resumes on the next frame, unlike Unity, where yielding a
            // Coroutine waits until that coroutine finishes.
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.until = time + w.seconds; break;
                case WWW download: c.download = download; break;
                case WaitForEndOfFrame _: c.endOfFrame = true; break;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame == frame || c.endOfFrame) return false;
            // A pending download blocks the whole frame here, for up to 60 seconds through Wait,
            // unlike Unity, where the frame loop keeps running and the coroutine resumes once the
            // download is done.
            if (c.download != null) { c.download.Wait(); return true; }
            return time >= c.until - 1e-6;
        }

        /// <summary>One frame: Start, physics, Update, coroutines and Invoke, then destroys and scene loads.</summary>
        internal static void Frame()
        {
            frame++;
            time += deltaTime;
            foreach (var mb in Behaviours().ToList())
                if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // Physics steps once per frame, between Start and Update, in this stub, unlike Unity,
            // which steps it on its own fixed timestep and calls FixedUpdate, a message never sent
            // here.
            Physics2D.Step();
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            coroutines.RemoveAll(c => c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
            foreach (var c in coroutines.ToList())
                if (!c.done && !c.owner.destroyed && Ready(c)) Step(c);
            foreach (var call in invokes.Where(i => time >= i.at - 1e-6).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed) Send(call.target, call.method);
            }
            EndOfFrame();
            Input.Clear();
        }

        /// <summary>The frame is drawn: coroutines waiting for its end run, then destroys and scene loads.</summary>
        static void EndOfFrame()
        {
            drawing = true;
            foreach (var c in coroutines.Where(c => c.endOfFrame && !c.done && !c.owner.destroyed).ToList()) Step(c);
            drawing = false;
            DestroyDue();
            if (pendingScene is int index)
            {
                pendingScene = null;
                LoadScene(index);
                DestroyDue();
            }
        }

        static void DestroyDue()
        {
            foreach (var item in destroyQueue.Where(d => time >= d.at - 1e-6).ToList())
            {
                destroyQueue.Remove(item);
                if (item.obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; }
                else if (item.obj is GameObject go) MarkDestroyed(go);
                else item.obj.destroyed = true;
            }
            live.RemoveAll(g => g.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            if (go.transform.parentTransform != null && !go.transform.parentTransform.destroyed)
                go.transform.parentTransform.children.Remove(go.transform);
            live.Remove(go);
        }

        /// <summary>Takes an object out of the scene: a prefab that is only ever cloned.</summary>
        internal static void MakeAsset(GameObject go)
        {
            live.Remove(go);
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
        }

        /// <summary>Instantiate: clones the hierarchy with its components' fields, references inside the
        /// clone pointing at the clone.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject root;
            try
            {
                root = CloneTree(original, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    CopyFields(pair.Key, pair.Value, map);
            }
            finally { loading = wasLoading; }
            root.name = original.name + "(Clone)";
            root.transform.position = position;
            Awaken(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.active = source.active;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localAngle = source.transform.localAngle;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every instance field below Component is copied, private and unserialized ones too,
            // in this stub, unlike Unity's Instantiate, which copies only serialized fields; the
            // fields declared on MonoBehaviour are left alone, so the clone gets a fresh Awake and
            // Start.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.DeclaringType != typeof(MonoBehaviour)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEventBase e: return e.Copy();
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
                default: return value;
            }
        }
    }
}
