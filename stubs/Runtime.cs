// Stand-in for Unity's runtime services (UnityEngine): Time, Input, Debug, Screen, Application, Resources, assets, renderers, audio, camera, 2D physics, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityHost;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1 / 60f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Alpha1 = 49, Alpha2, Alpha3,
        A = 97, D = 100, I = 105, J, O = 111, R = 114, S, T, U, W = 119,
    }

    public enum TouchPhase { }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new(), nextDown = new(), nextUp = new();
        static HashSet<KeyCode> down = new(), up = new();
        internal static void Press(KeyCode k) { if (held.Add(k)) nextDown.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) nextUp.Add(k); }
        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(nextDown); up = new HashSet<KeyCode>(nextUp);
            nextDown.Clear(); nextUp.Clear();
        }
        internal static void Clear() { held.Clear(); nextDown.Clear(); nextUp.Clear(); down.Clear(); up.Clear(); }
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKey(KeyCode k) => held.Contains(k) || down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static Vector3 mousePosition => Host.MousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// Errors go to the same host log callback as Debug.Log with no severity attached; Unity
        /// records them as errors.
        /// </summary>
        public static void LogError(object message)
        {
            string m = message?.ToString() ?? "Null";
            Host.Log?.Invoke(m);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 whatever the window, and the Camera conversions below
        /// depend on it; Unity reports the real size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7, Android = 11,
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static string persistentDataPath => Host.PersistentDataPath;
        public static void Quit() => Engine.Quit();
    }

    // ---- assets ----
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { rect = rect, name = texture?.name ?? "" };
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] Text = { ".xml" }, Image = { ".png" }, Audio = { ".wav" };
        internal static string Norm(string p) => p.Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            path = Norm(path);
            if (Engine.registered.TryGetValue(path, out var p)) return Match(p, type);
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, type)).FirstOrDefault(o => o != null);
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        static Object[] LoadAll(string path, Type type)
        {
            path = Norm(path);
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(f => FromFile(f, type)).Where(o => o != null).OrderBy(o => o.name, StringComparer.Ordinal).ToArray();
        }

        static Object Match(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            Object Cached(string kind, Func<Object> make)
            {
                var key = kind + "|" + file;
                if (!cache.TryGetValue(key, out var o)) { cache[key] = o = make(); o.name = name; }
                return o;
            }
            Object asset = null;
            if (Text.Contains(ext)) asset = Cached("text", () => new TextAsset(File.ReadAllText(file)));
            else if (Audio.Contains(ext)) asset = Cached("audio", () => new AudioClip());
            else if (Image.Contains(ext) && type == typeof(Sprite))
            {
                var tex = (Texture2D)Cached("tex", () => ReadImage(file));
                asset = Cached("sprite", () => Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)));
            }
            // An image yields an asset only when a Sprite is asked for, so loading a .png as
            // Texture2D or as plain Object gives null; Unity returns the texture in those cases.
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Only the size is read, from the big-endian width and height fields of the PNG header; no
        /// pixels are loaded, unlike Unity's Texture2D.
        /// </summary>
        static Texture2D ReadImage(string file)
        {
            var head = new byte[24];
            using (var s = File.OpenRead(file)) s.ReadAtLeast(head, 24, false);
            int BE(int i) => head[i] << 24 | head[i + 1] << 16 | head[i + 2] << 8 | head[i + 3];
            return new Texture2D(BE(16), BE(20));
        }
    }

    // ---- renderers, light, audio, camera ----
    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Stop is called; Unity clears it when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            Host.OneShots.Add(clip);
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) throw new NullReferenceException("AudioSource.PlayClipAtPoint: clip is null");
            Host.OneShots.Add(clip);
        }
        internal override void EngineEvent(string message)
        {
            if (message == "Awake" && clip != null && enabled) isPlaying = true;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public static Camera main =>
            Engine.Scene().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).FirstOrDefault(c => c.enabled);
        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        /// <summary>
        /// orthographicSize is used even when orthographic is false, and the camera's rotation is
        /// ignored; Unity projects through the camera's actual view, so perspective or rotated
        /// cameras give different points.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }

    // ---- 2D physics ----
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        // The shape in world space: an axis-aligned box (centre and half size).
        internal abstract void Shape(out Vector2 center, out Vector2 half);
        internal Vector2 Scale => new Vector2(Math.Abs(go.transform.lossyScale.x), Math.Abs(go.transform.lossyScale.y));
        internal Vector2 Center => go.transform.position;

        internal bool Overlaps(Collider2D o)
        {
            Shape(out var pa, out var ha);
            o.Shape(out var pb, out var hb);
            return Math.Abs(pa.x - pb.x) <= ha.x + hb.x && Math.Abs(pa.y - pb.y) <= ha.y + hb.y;
        }
        internal bool OverlapsCircle(Vector2 p, float r)
        {
            Shape(out var c, out var h);
            var q = new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
            return Vector2.Distance(p, q) <= r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override void Shape(out Vector2 center, out Vector2 half)
        {
            center = Center; half = new Vector2(size.x * Scale.x, size.y * Scale.y) / 2;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] pointsField = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public Vector2[] points { get => (Vector2[])pointsField.Clone(); set => pointsField = (Vector2[])value.Clone(); }
        /// <summary>
        /// The polygon is reduced to the axis-aligned box around its points, and boxes likewise
        /// ignore rotation; Unity tests the exact rotated shape, so hits near corners or concave
        /// parts can differ.
        /// </summary>
        internal override void Shape(out Vector2 center, out Vector2 half)
        {
            float x0 = pointsField.Min(p => p.x), x1 = pointsField.Max(p => p.x), y0 = pointsField.Min(p => p.y), y1 = pointsField.Max(p => p.y);
            center = Center + new Vector2((x0 + x1) / 2 * Scale.x, (y0 + y1) / 2 * Scale.y);
            half = new Vector2((x1 - x0) / 2 * Scale.x, (y1 - y0) / 2 * Scale.y);
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, DefaultRaycastLayers);
        // Every object is on the Default layer (0).
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
            => Engine.Colliders().Where(c => (layerMask & 1) != 0 && c.OverlapsCircle(point, radius)).ToArray();
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly List<string> names = new();
        internal static void Reset() { names.Clear(); names.AddRange(builtIn); while (names.Count < 8) names.Add(null); }
        // The stand-in has no project tag manager: a new layer name takes the next free user layer (8 and up).
        public static int NameToLayer(string name)
        {
            if (names.Count == 0) Reset();
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            if (names.Count >= 32 || string.IsNullOrEmpty(name)) return -1;
            names.Add(name);
            return names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    // ---- scenes ----
    public class AsyncOperation
    {
        internal int scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static bool Known(int i)
        {
            if (Engine.scenes.ContainsKey(i)) return true;
            Debug.LogError($"Scene with build index: {i} couldn't be loaded because it has not been added to the build settings.");
            return false;
        }
        public static void LoadScene(int sceneBuildIndex) { if (Known(sceneBuildIndex)) Engine.pendingScene = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Known(sceneBuildIndex)) return null;
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.loading.Add(op);
            return op;
        }
    }
}
