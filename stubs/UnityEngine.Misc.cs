// Stand-in for Unity's input, settings, data, audio, video, animation, 2D and scene-loading parts
// that the game's scripts call. No rendering, physics, audio output or video decoding: a sound,
// a trigger and a video start are printed as a Debug line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 position;
        internal static GameObject named, pressed, hover, uiPressed;
        static bool held, down, up, dragging;
        static Vector3 pressPosition, lastPosition;

        public static Vector3 mousePosition => position;
        /// <summary>
        /// Only button 0 is ever reported as held, down or up, unlike Unity, where 1 and 2 are the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// <summary>Host: the pointer goes to this screen point; over names the object there, else colliders decide.</summary>
        public static void Point(Vector3 screenPoint, GameObject over = null) { position = screenPoint; named = over; }
        public static void Press() { held = true; down = true; }
        public static void Release() { if (held) up = true; held = false; }

        /// <summary>
        /// Hit testing is an axis-aligned box check of each enabled BoxCollider2D around its
        /// object's world position, ignoring rotation and scale, and the last match in Engine.All
        /// order wins. Unity instead raycasts from the camera into physics colliders.
        /// </summary>
        static GameObject Pick()
        {
            if (named) return named.GetComponent<BoxCollider2D>() != null ? named : null;
            GameObject hit = null;
            foreach (var go in Engine.All())
            {
                var box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) continue;
                var p = go.transform.position;
                if (Math.Abs(position.x - p.x) <= box.size.x / 2 && Math.Abs(position.y - p.y) <= box.size.y / 2) hit = go;
            }
            return hit;
        }

        static T Up<T>(GameObject go) where T : class
        {
            for (var t = go?.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components) if (c is T h && !c.destroyed) return h;
            return null;
        }

        internal static void Dispatch()
        {
            var target = Pick();
            var over = named ? named : target;
            var data = new PointerEventData { position = position };
            if (down)
            {
                pressed = target;
                uiPressed = over;
                pressPosition = lastPosition = position;
                dragging = false;
                EventSystem.current.selected = uiPressed;
                Engine.Send(pressed, "OnMouseDown");
                Up<EventTrigger>(uiPressed)?.pointerDown.Invoke();
            }
            else if (up)
            {
                Engine.Send(pressed, "OnMouseUp");
                if (dragging) Up<IEndDragHandler>(uiPressed)?.OnEndDrag(data);
                var button = Up<UI.Button>(uiPressed);
                if (button != null && button.interactable && button == Up<UI.Button>(over)) button.onClick.Invoke();
                pressed = uiPressed = null;
            }
            else if (held)
            {
                if (pressed) Engine.Send(pressed, "OnMouseDrag");
                if (position != lastPosition && Up<IDragHandler>(uiPressed) is IDragHandler drag)
                {
                    if (!dragging) { dragging = true; Up<IBeginDragHandler>(uiPressed)?.OnBeginDrag(new PointerEventData { position = pressPosition }); }
                    drag.OnDrag(data);
                }
                lastPosition = position;
            }
            if (target != hover)
            {
                if (hover) Engine.Send(hover, "OnMouseExit");
                Engine.Send(target, "OnMouseEnter");
            }
            Engine.Send(target, "OnMouseOver");
            hover = target;
        }

        internal static void EndFrame() { down = false; up = false; }
        internal static void Reset() { held = down = up = dragging = false; named = pressed = hover = uiPressed = null; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.All().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// The screen point is returned unchanged, unlike Unity, which converts it through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, int> Values()
        {
            if (loadedFrom != File)
            {
                loadedFrom = File;
                values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Values().ContainsKey(key);
        /// <summary>
        /// Every SetInt rewrites the whole JSON file at once, unlike Unity, which writes to disk on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the host: the device's connection.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set by the host: where PlayerPrefs and the game's saves live.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MousePath");
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => Engine.RequestScene(index);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var read = JsonSerializer.Deserialize(json, objectToOverwrite.GetType(), options);
            // Only public instance fields are copied, unlike Unity's JsonUtility, which also fills
            // private fields marked SerializeField. Fields absent from the JSON take the freshly
            // constructed object's values instead of keeping their current ones, as Unity does.
            foreach (var f in objectToOverwrite.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(objectToOverwrite, f.GetValue(read));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) : null;
            if (file == null) return null;
            string text = File.ReadAllText(file);
            if (typeof(T) == typeof(TextAsset)) return new TextAsset { text = text, name = Path.GetFileName(full) } as T;
            var asset = Activator.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(text, asset);
            return asset;
        }
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// The clip's name is printed instead of played, and volume is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("[sound] " + clip?.name);
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log("[trigger] " + name + " on " + gameObject.name);
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    // Keys are joined by straight lines, unlike Unity, whose curves interpolate
                    // with tangents; for keys (0, 0) and (0.5, 0.8), time 0.25 gives 0.4.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour
    {
        List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };
        public int positionCount
        {
            get => positions.Count;
            set { while (positions.Count < value) positions.Add(Vector3.zero); positions.RemoveRange(value, positions.Count - value); }
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component { }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class Collision2D { public GameObject gameObject { get; internal set; } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; }
        public VideoClip(string name, double length) { this.name = name; this.length = length; }
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public void Play() => Debug.Log("[video] " + clip?.name);
    }
}

namespace UnityEngine.Networking
{
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        internal override void WaitDone()
        {
            try { request.task.Wait(); } catch (AggregateException) { }
        }
    }

    /// <summary>A real HTTP GET. The environment variable UNITY_WEB_REQUEST_BASE (e.g. http://127.0.0.1:8099)
    /// sends every request to that address instead, keeping the path, so that a run can answer it.</summary>
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly string url;
        internal Task<HttpResponseMessage> task;
        public int timeout;

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var target = new Uri(url);
            var redirect = Environment.GetEnvironmentVariable("UNITY_WEB_REQUEST_BASE");
            if (!string.IsNullOrEmpty(redirect)) target = new Uri(new Uri(redirect), target.PathAndQuery);
            var cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)).Token : CancellationToken.None;
            task = client.GetAsync(target, cancel);
            return new UnityWebRequestAsyncOperation { request = this };
        }

        [Obsolete("Use result instead")]
        public bool isNetworkError => task == null || task.IsFaulted || task.IsCanceled;

        public void Dispose() { if (task != null && task.IsCompletedSuccessfully) task.Result.Dispose(); }
    }
}
