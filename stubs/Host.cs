// Stand-in for the Unity player loop: the Host API that the example and tests drive, and the engine behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Host
    {
        public static string PersistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityHost");
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static Vector3 MousePosition { get; set; }
        public static bool Quitted { get; internal set; }
        public static Action<string> Log = Console.WriteLine;
        // Clips that PlayOneShot and AudioSource.PlayClipAtPoint played, in order (not part of Unity: for checks).
        public static List<AudioClip> OneShots = new();
        public static IEnumerable<GameObject> Objects => Engine.Scene().ToArray();

        public static void Reset()
        {
            foreach (var g in Engine.objects.ToArray()) if (Object.Alive(g) && g.transform.parentField == null) Engine.DestroyNow(g);
            foreach (var g in Engine.prefabs) g.destroyed = true;
            Engine.ResetState();
            Input.Clear();
            DG.Tweening.DOTween.KillAll();
            EasyJoystick.ClearEvents();
            Time.timeScale = 1;
            Time.deltaTime = 1 / 60f;
            Platform = RuntimePlatform.WindowsEditor;
            Quitted = false;
            MousePosition = Vector3.zero;
            OneShots.Clear();
        }

        public static void RegisterScene(int buildIndex, Action build) => Engine.scenes[buildIndex] = build;
        public static void RegisterPrefab(string resourcesPath, Object prefab) => Engine.registered[Resources.Norm(resourcesPath)] = prefab;
        public static GameObject MakePrefab(string name) => new GameObject(name, true);
        public static void RegisterJavaClass(string className, JavaObject statics) => Engine.javaClasses[className] = statics;
        public static void Press(KeyCode k) => Input.Press(k);
        public static void Release(KeyCode k) => Input.Release(k);
        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
    }

    public class JavaObject
    {
        public Dictionary<string, object> Fields = new();
        public Dictionary<string, Func<object[], object>> Methods = new();
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> prefabs = new();
        internal static readonly Dictionary<int, Action> scenes = new();
        internal static readonly Dictionary<string, Object> registered = new();
        internal static readonly Dictionary<string, JavaObject> javaClasses = new();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour mb, string name, MethodInfo m, double due)> invokes = new List<(MonoBehaviour, string, MethodInfo, double)>();
        static readonly List<Coroutine> coroutines = new();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        internal static readonly List<AsyncOperation> loading = new();
        internal static int pendingScene = -1, frameCount;
        internal static double time;

        internal static void ResetState()
        {
            objects.Clear(); prefabs.Clear(); scenes.Clear(); registered.Clear(); javaClasses.Clear();
            destroys.Clear(); invokes.Clear(); coroutines.Clear(); touching.Clear(); loading.Clear();
            pendingScene = -1; frameCount = 0; time = 0;
            Resources.cache.Clear();
            LayerMask.Reset();
        }

        internal static void Register(GameObject g) { (g.prefab ? prefabs : objects).Add(g); }
        internal static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed);
        internal static IEnumerable<Object> FindAll(Type t) =>
            Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Where(t.IsInstanceOfType).Cast<Object>());

        internal static void MakePrefabTree(GameObject g)
        {
            g.prefab = true;
            objects.Remove(g);
            prefabs.Add(g);
            foreach (var c in g.transform.children) MakePrefabTree(c.go);
        }

        // ---- errors and messages ----
        internal static void Fail(Exception e, string where)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // An exception is logged through Host.Log as one line with its type, message and first
            // stack frame, not through Debug.LogException with the full stack trace as in Unity.
            var at = new System.Diagnostics.StackTrace(e).GetFrames().FirstOrDefault()?.GetMethod();
            string inner = at == null || $"{at.DeclaringType?.Name}.{at.Name}" == where ? "" : $", at {at.DeclaringType?.Name}.{at.Name}";
            string msg = $"Exception: {e.GetType().Name}: {e.Message} (in {where}{inner})";
            Host.Log?.Invoke(msg);
        }
        internal static void Safe(Action a, string where) { try { a(); } catch (Exception e) { Fail(e, where); } }

        internal static MethodInfo Find(Type type, string name, int args = 0)
        {
            if (methods.TryGetValue((type, name + args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= Math.Max(args, 0) && !x.ContainsGenericParameters)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name + args)] = m;
        }

        internal static bool Message(Component c, string name, params object[] args)
        {
            c.EngineEvent(name);
            if (!(c is MonoBehaviour)) return false;
            var m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            try { Started(c, m.Invoke(c, m.GetParameters().Length == 0 ? null : args)); }
            catch (Exception e) { Fail(e, $"{c.GetType().Name}.{name}"); }
            return true;
        }

        static void Started(Component c, object result)
        {
            if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
        }

        internal static void SendMessage(GameObject g, string name, object value)
        {
            bool any = false;
            foreach (var c in g.comps.OfType<MonoBehaviour>().ToArray())
            {
                var m = Find(c.GetType(), name, 1);
                if (m == null) continue;
                any = true;
                try { Started(c, m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value })); }
                catch (Exception e) { Fail(e, $"{c.GetType().Name}.{name}"); }
            }
            if (!any) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Message(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Message(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (g.prefab || was == now) return;
            void Visit(GameObject n, bool root)
            {
                if (!root && !n.activeSelfField) return;
                foreach (var c in n.comps.ToArray())
                {
                    if (c.destroyed) continue;
                    if (now && !c.awoken) Awaken(c);
                    else if (now && c is Behaviour b && b.enabled && c.awoken) Message(c, "OnEnable");
                    else if (!now && c is Behaviour d && d.enabled && c.awoken) Message(c, "OnDisable");
                    if (!now && c is MonoBehaviour mb) StopCoroutines(mb);
                }
                foreach (var ch in n.transform.children.ToArray()) Visit(ch.go, false);
            }
            Visit(g, true);
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject Copy(GameObject s, Transform into)
            {
                var d = new GameObject(s.name, false) { tag = s.tag, activeSelfField = s.activeSelfField };
                if (s.transform is RectTransform srt) { d.MakeRect(); ((RectTransform)d.transform).sizeDelta = srt.sizeDelta; }
                var t = d.transform;
                t.localPositionField = s.transform.localPositionField;
                t.localRotationField = s.transform.localRotationField;
                t.localScaleField = s.transform.localScaleField;
                if (into != null) { t.parentField = into; into.children.Add(t); }
                map[s] = d; map[s.transform] = t;
                foreach (var c in s.comps)
                {
                    if (c is Transform) continue;
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = d; d.comps.Add(n);
                    map[c] = n; pairs.Add((c, n));
                }
                foreach (var ch in s.transform.children) Copy(ch.go, t);
                return d;
            }
            var root = Copy(srcGo, null);
            foreach (var (s, d) in pairs) Serializer.CopyFields(s, d, map);
            root.name = srcGo.name + "(Clone)";
            var rt = root.transform;
            rt.localPositionField = srcGo.transform.position;
            rt.localRotationField = srcGo.transform.rotation;
            if (pos.HasValue) rt.position = pos.Value;
            if (rot.HasValue) rt.rotation = rot.Value;
            ActiveChanged(root, false);
            return map[original];
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (Object.Alive(o)) destroys.Add((o, time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.go);
                foreach (var c in g.comps.ToArray()) KillComponent(c);
                g.transform.parentField?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
                prefabs.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c) { KillComponent(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.awoken && !c.go.prefab && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Message(c, "OnDisable");
            if (c.awoken && !c.go.prefab) Message(c, "OnDestroy");
            c.destroyed = true;
        }

        // ---- invoke and coroutines ----
        internal static void Invoke(MonoBehaviour mb, string name, float t)
        {
            var m = Find(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{name} couldn't be called."); return; }
            invokes.Add((mb, name, m, time + t));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.go != null && !mb.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true; }

        static void Advance(Coroutine co)
        {
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { Fail(e, $"{co.owner.GetType().Name} coroutine"); co.done = true; return; }
            if (!moved) { co.done = true; return; }
            var y = co.routine.Current;
            co.waitFor = y;
            co.resumeFrame = frameCount + 1;
            co.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0;
        }

        static bool Ready(Coroutine co) => co.waitFor switch
        {
            WaitForSeconds _ => time >= co.resumeAt - 1e-6,
            AsyncOperation op => op.isDone,
            _ => frameCount >= co.resumeFrame,
        };

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Behaviours() =>
            Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToArray();
        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

        static void Call(string message)
        {
            foreach (var b in Behaviours()) if (b.started && Running(b)) Message(b, message);
        }

        internal static void Frame()
        {
            frameCount++;
            // Time advances by exactly 1/60 s times timeScale each frame, and FixedUpdate runs
            // once per frame only while timeScale is above zero, unlike Unity, which uses the real
            // frame time and runs FixedUpdate zero or more times per frame on its own fixed step.
            Time.deltaTime = 1 / 60f * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s); }
            foreach (var op in loading.ToArray())
            {
                // An async load gains 0.1 progress per frame up to 0.9 and loads on the first
                // later frame where allowSceneActivation is true, a fixed pace unlike Unity's,
                // which follows the real load.
                if (op.progress >= 0.9f && op.allowSceneActivation) { loading.Remove(op); LoadNow(op.scene); op.progress = 1; op.isDone = true; }
                else op.progress = Math.Min(0.9f, op.progress + 0.1f);
            }
            foreach (var b in Behaviours()) if (!b.started && Running(b)) { b.started = true; Message(b, "Start"); }
            if (Time.timeScale > 0) Call("FixedUpdate");
            Physics();
            Call("Update");
            foreach (var inv in invokes.Where(i => time >= i.due - 1e-6).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(inv);
                if (Object.Alive(inv.mb)) Safe(() => inv.m.Invoke(inv.mb, null), $"{inv.mb.GetType().Name}.{inv.name}");
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && (!Object.Alive(co.owner) || co.owner.go != null && !co.owner.go.activeInHierarchy)) co.done = true;
                if (!co.done && Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var d in destroys.Where(d => time >= d.due - 1e-6).ToArray()) { destroys.Remove(d); DestroyNow(d.obj); }
        }

        internal static void LoadNow(int index)
        {
            // Every live root object is destroyed here, so nothing outlives a scene load, unlike
            // Unity, where objects passed to DontDestroyOnLoad do.
            foreach (var g in objects.ToArray()) if (Object.Alive(g) && g.transform.parentField == null) DestroyNow(g);
            touching.Clear();
            Safe(scenes[index], $"scene {index}");
        }

        internal static void Quit()
        {
            Host.Quitted = true;
            foreach (var b in Scene().SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray()) Message(b, "OnApplicationQuit");
        }

        // ---- physics ----
        internal static Collider2D[] Colliders() =>
            Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider2D>()).Where(c => c.enabled).ToArray();

        /// <summary>
        /// Moves each Rigidbody2D by its velocity alone, with no gravity, forces or collision
        /// response, and sends only OnTriggerEnter2D, on the first frame a pair overlaps; Unity
        /// also sends OnTriggerStay2D and OnTriggerExit2D. Two colliders on the same GameObject
        /// never form a pair here.
        /// </summary>
        static void Physics()
        {
            foreach (var rb in Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Rigidbody2D>()).ToArray())
                rb.go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            var cols = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                    if (cols[i].go != cols[j].go && cols[i].Overlaps(cols[j])) now.Add((cols[i], cols[j]));
            foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) Trigger(p, "OnTriggerEnter2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Trigger((Collider2D a, Collider2D b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                if (Object.Alive(self) && Object.Alive(other))
                    foreach (var mb in self.go.comps.OfType<MonoBehaviour>().Where(m => m.awoken).ToArray()) Message(mb, message, other);
        }
    }

    // Copies what Unity serializes: public or [SerializeField] fields of serializable types; the stand-ins' own state whole.
    internal static class Serializer
    {
        static bool StubType(Type t) => t.Assembly == typeof(Object).Assembly;

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
            if (t.IsValueType && StubType(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }
        static bool Element(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(t);

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!StubType(t) && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, depth, StubType(t)));
                }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth, bool stub)
        {
            switch (v)
            {
                // A null field stays null in the clone, whereas Unity's serializer gives a null
                // field of a [Serializable] class a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth, stub), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Copy(x, map, depth, stub));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsValueType && (t.IsPrimitive || t.IsEnum || StubType(t))) return v;
            if (stub || depth > 7 || !Serializable(t)) return v;
            var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
