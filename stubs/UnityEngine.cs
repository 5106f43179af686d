// Stand-in for the Unity engine, which is not rebuilt: only the members that the game's scripts call,
// plus the scene registry and the frame loop that the host (example/) drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destroys a GameObject, with its children, after t seconds of scaled time, or at the end of
        /// this frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Unity's Destroy also accepts a single component and removes just that; this stub
            // casts obj to GameObject, so it only takes whole objects.
            Engine.Schedule(null, null, t, 0, () => Engine.Kill((GameObject)obj));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component c ? c.gameObject : (GameObject)target).kept = true;
        }

        // As in the engine, a destroyed object equals null and reads as false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which runs Awake inside AddComponent on an active object, this stub
            // leaves Awake and Start for the next Engine.Frame.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent;
        public Transform root { get { return parent == null ? this : parent.root; } }
        public void LookAt(Transform target) { forward = (target.position - position).normalized; }
        /// <summary>
        /// Moves along the object's own axes, as the engine does by default.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            Vector3 right = Vector3.Cross(Vector3.up, forward).normalized, up = Vector3.Cross(forward, right);
            position = position + right * translation.x + up * translation.y + forward * translation.z;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public Vector3 normalized
        {
            // A zero vector divides by zero here and gives NaN components; Unity returns the zero
            // vector for one too short to normalize.
            get { float m = (float)Math.Sqrt(x * x + y * y + z * z); return new Vector3(x / m, y / m, z / m); }
        }
        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, time, repeatRate, () => Call(methodName));
        }
        public void CancelInvoke(string methodName)
        {
            Engine.calls.RemoveAll(c => c.owner == this && c.name == methodName);
        }
        public static void print(object message) { Debug.Log(message); }
        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, null);
        }
    }

    /// <summary>
    /// The host's side: the live objects, the calls due on scaled time, and one frame of the loop.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Timed> calls = new List<Timed>();
        static long asked;

        internal class Timed { public double due; public long seq; public float rate; public Object owner; public string name; public Action act; }

        internal static void Schedule(Object owner, string name, float time, float rate, Action act)
        {
            calls.Add(new Timed { due = Time.time + time, seq = asked++, rate = rate, owner = owner, name = name, act = act });
        }

        /// <summary>
        /// Loads a scene asked for in the last frame, then wakes, starts and updates the active
        /// behaviours and runs the calls that fall due, in the order they were asked for.
        /// </summary>
        public static void Frame(float seconds)
        {
            SceneManager.LoadPending();
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live)
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in live)
                if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live)
                if (b && b.gameObject.activeInHierarchy) b.Call("Update");
            Timed next;
            while ((next = calls.Where(c => c.due <= Time.time).OrderBy(c => c.due).ThenBy(c => c.seq).FirstOrDefault()) != null)
            {
                calls.Remove(next);
                if (next.owner is Object owner && owner.destroyed) continue;
                if (next.rate > 0) { next.due += next.rate; calls.Add(next); }
                next.act();
            }
            Input.released.Clear();
        }

        /// <summary>
        /// Destroys the loaded scene's objects, and with all, those kept by DontDestroyOnLoad too.
        /// </summary>
        public static void Clear(bool all)
        {
            foreach (GameObject g in objects.ToList())
                if (all || !g.kept) Kill(g);
        }

        internal static void Kill(GameObject obj)
        {
            foreach (GameObject g in objects.Where(g => Under(g, obj)).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }

        static bool Under(GameObject g, GameObject top)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.gameObject == top) return true;
            return false;
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
        public static double time;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool hasQuit;
        public static void Quit() { hasQuit = true; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public void Play() { Debug.Log("Sound plays: " + name); }
    }

    public class Collider : Component
    {
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Kept as lines of key, tab and value in a plain text file, written at each change.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        static string loaded;

        // The file's values, read again when the path changes.
        static Dictionary<string, string> Values()
        {
            if (loaded != path)
            {
                loaded = path;
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return values;
        }
        static string Get(string key)
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : "";
        }
        static void Set(string key, object value)
        {
            Values()[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            // Unity keeps PlayerPrefs in memory and writes them out on Save or at quit; this stub
            // rewrites the whole file on every set.
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }
        public static int GetInt(string key) { int value; int.TryParse(Get(key), out value); return value; }
        public static float GetFloat(string key)
        {
            float value;
            float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }
        public static string GetString(string key) { return Get(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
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
        public bool enabled = true;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
        // What the slider calls when the player moves it.
        public Action onValueChanged;
        float current;
        public float value
        {
            get { return current; }
            // Unity's Slider clamps value to its minValue to maxValue range, 0 to 1 by default,
            // and passes the new value to onValueChanged. This stub keeps any number and calls a
            // parameterless action only when the value changes.
            set { if (current != value) { current = value; if (onValueChanged != null) onValueChanged(); } }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host's scene builders, by build index.
        public static List<Action> scenes = new List<Action>();
        static int active = -1, pending = -1;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
        /// <summary>
        /// Unity's LoadSceneAsync returns an AsyncOperation; here it returns nothing and acts
        /// exactly as LoadScene.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) { pending = sceneBuildIndex; }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            Engine.Clear(false);
            scenes[active]();
        }
    }
}
