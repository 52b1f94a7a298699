// Stand-in for the Unity engine's player loop: scenes, script messages, frames, coroutines,
// Invoke, Instantiate and the pointer. The host (example/, tests/) registers scene builders,
// loads a scene, moves the pointer and runs frames; the game's scripts do everything else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static object pendingScene;
        static int frame;

        /// <summary>Every line the engine and the game print (Debug.Log, sounds, triggers, scenes).</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Echo = true;
        public static string SceneName { get; private set; }

        class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public int frame; public float until; }
        class Invocation { public MonoBehaviour owner; public string method; public float next, rate; }

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        // ---- host side ----
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Keeps a prefab out of the scene: no messages, not found by Find.</summary>
        public static GameObject Prefab(GameObject go)
        {
            RemoveRoot(go);
            return go;
        }

        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); scenes.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); nextFrame.Clear();
            LeanTween.tweens.Clear();
            pendingScene = null; Time.time = 0; frame = 0; Log.Clear();
            Input.Reset();
        }

        public static void LoadScene(object nameOrIndex)
        {
            int index = nameOrIndex is int i ? i : scenes.FindIndex(s => s.name == (string)nameOrIndex);
            if (index < 0 || index >= scenes.Count) { Print("Scene '" + nameOrIndex + "' couldn't be loaded"); return; }
            foreach (var r in roots.ToArray()) if (!r.dontDestroy) DestroyNow(r);
            SceneName = scenes[index].name;
            Print("[scene] " + SceneName);
            building = true;
            try { scenes[index].build(); } finally { building = false; }
            foreach (var r in roots.ToArray()) Activate(r);
        }

        internal static void RequestScene(object nameOrIndex) => pendingScene = nameOrIndex;

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            RunStarts();
            Input.Dispatch();
            // Only Update is sent in the frame loop; Unity also sends FixedUpdate and LateUpdate,
            // which scripts here never receive.
            foreach (var mb in Live()) if (mb.live && mb.enabled) Send(mb, "Update");
            foreach (var inv in invokes.ToArray())
            {
                while (invokes.Contains(inv) && !inv.owner.Dead && Time.time >= inv.next)
                {
                    inv.next += inv.rate;
                    Send(inv.owner, inv.method);
                }
                if (inv.owner.Dead) invokes.Remove(inv);
            }
            StepRoutines();
            LeanTween.Update(dt);
            var actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (var a in actions) Call(a);
            foreach (var o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1f / 30f) Frame();
        }

        /// <summary>Every active object in the scene, parents before children.</summary>
        public static IEnumerable<GameObject> All()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.activeInHierarchy).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                    if (go.transform.children[i].go._active) stack.Push(go.transform.children[i].go);
            }
        }

        internal static void NextFrame(Action a) => nextFrame.Add(a);

        // ---- objects ----
        internal static void AddRoot(GameObject go) { roots.Add(go); go.sceneRoot = true; }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); go.sceneRoot = false; }

        static IEnumerable<MonoBehaviour> Live() => All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.Dead) continue;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && !mb.live && go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
            }
            foreach (var child in go.transform.children.ToArray()) Activate(child.go);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) { if (mb.live && mb.enabled) Send(mb, "OnDisable"); mb.live = false; }
            foreach (var child in go.transform.children) Deactivate(child.go);
        }

        static void RunStarts()
        {
            foreach (var mb in Live())
                if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
        }

        internal static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) toDestroy.Add(obj); }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else RemoveRoot(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c) { c.go.components.Remove(c); c.destroyed = true; }
            else if (obj != null) obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) mb.live = false; }
            foreach (var child in go.transform.children) MarkDestroyed(child.go);
        }

        internal static Object FindObjectOfType(Type type) =>
            All().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));

        // ---- messages ----
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = Method(mb.GetType(), message);
            if (m != null) Call(() => m.Invoke(mb, null));
        }

        internal static void Send(GameObject go, string message)
        {
            if (go == null) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.live && mb.enabled) Send(mb, message);
        }

        internal static void Call(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Print(e.GetType().Name + ": " + e.Message + " " + at);
            }
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            if (Step(r)) routines.Add(r);
            // The returned Coroutine is an empty object not linked to this routine, unlike
            // Unity's, which a caller can yield to wait for the routine's end.
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            bool more = false;
            Call(() => more = r.it.MoveNext());
            if (!more) return false;
            r.wait = r.it.Current;
            r.frame = frame;
            r.until = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static void StepRoutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.owner.Dead) { routines.Remove(r); continue; }
                // Every yielded value but WaitForSeconds, including a Coroutine, an IEnumerator or
                // WaitForEndOfFrame, just resumes on a later frame; Unity would wait for a nested
                // routine to finish, or resume WaitForEndOfFrame at the end of the same frame.
                if (r.wait is WaitForSeconds ? Time.time < r.until - 1e-4f : r.frame == frame) continue;
                if (r.wait is AsyncOperation op) op.WaitDone();
                if (!Step(r)) routines.Remove(r);
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, next = Time.time + time, rate = Math.Max(rate, 1e-3f) });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && i.method == method);

        // ---- Instantiate ----
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy._name = src.name + "(Clone)";
            if (parent != null)
            {
                copy.transform._parent = parent;
                parent.children.Add(copy.transform);
                parent.GetComponent<UI.GridLayoutGroup>()?.Place(copy.transform);
            }
            else AddRoot(copy);
            Activate(copy);
            return original is Component ? (T)map[original] : copy as T;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { _active = src._active, tag = src.tag };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.go = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CopyTree(child.go, map);
                cc.transform._parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            bool engine = type.Assembly == typeof(Engine).Assembly;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (engine || f.IsPublic)) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (var f in Serialized(from.GetType())) f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEvent e: return e.Copy(x => MapValue(x, map));
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(MapValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(MapValue(x, map));
                    return list;
                // Other references, such as dictionaries or instances of serializable classes, end
                // up shared by original and copy; Unity deep-copies serializable classes and
                // leaves fields it does not serialize at the copy's own initial values.
                default: return v;
            }
        }

        /// <summary>Unity never leaves a script's serialized list, array or string null.</summary>
        internal static void InitFields(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }
}
