// Stand-in for the Unity engine, which is not rebuilt here: the scene objects and components that
// the game's scripts call, written from those calls, and Engine, the engine's part of running them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // The objects of the active scene; loading a scene drops them all.
    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (Type type in components)
                AddComponent(type);
            all.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour>();

        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method of that name on each script of the object, as a contact or a message
        // from the host would.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in scripts.ToList())
                script.Call(methodName, value);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    // World position and rotation follow the parent; scale stays local.
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as the engine's default does.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);

        // Methods are found by name, private ones too, as the engine does.
        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The engine's part: the host steps frames; each runs the scripts of the active objects.
    public static class Engine
    {
        internal class Routine { public IEnumerator body; public float wait; }

        internal static readonly List<Routine> routines = new List<Routine>();

        // Start once before a script's first Update, then FixedUpdate (one fixed step a frame),
        // Update and the coroutines; a scene load asked for in the frame completes at its end.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var waiting = routines.ToList();
            var scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.scripts).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (string method in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeInHierarchy))
                    script.Call(method);
            foreach (Routine routine in waiting)
                if ((routine.wait -= deltaTime) <= 0)
                    Advance(routine);
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        // Runs the routine up to its first yield, as the engine does.
        internal static void StartCoroutine(IEnumerator body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0f;
            else
                routines.Remove(routine);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { R = 114 }

    // The mouse and keyboard: the host sets their state for each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonHeld;
        public static KeyCode? keyPressed;
        static bool leftButtonWasHeld;

        public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !leftButtonWasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && leftButtonWasHeld && !leftButtonHeld;
        public static bool GetKeyDown(KeyCode key) => keyPressed == key;

        internal static void EndFrame()
        {
            leftButtonWasHeld = leftButtonHeld;
            keyPressed = null;
        }
    }

    public static class Resources
    {
        // One asset per file of the game's Resources folder beside its output, in name order.
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => new T { name = Path.GetFileNameWithoutExtension(file) })
                .ToArray();
    }

    // An orthographic camera: the view is 2 x orthographicSize high, as wide as the screen's aspect.
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            Vector3 d = point - transform.position;
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3(d.x / (2 * halfWidth) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 point) => new Vector3(point.x / pixelWidth, point.y / pixelHeight, point.z);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size;
    }

    // No physics: the forces applied are kept so that a push can be read.
    public class Rigidbody2D : Component
    {
        public Vector2 totalForce;

        public void AddForce(Vector2 force) => totalForce += force;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Scenes are not written: the host builds a scene's objects in sceneLoaded and names the
    // scenes in build order.
    public static class SceneManager
    {
        public static string[] buildScenes = new string[0];
        public static Action<Scene> sceneLoaded;
        static Scene active;
        static string pending;

        public static void LoadScene(int buildIndex) => LoadScene(buildScenes[buildIndex]);
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => active;

        // Unloads the active scene's objects and loads the one asked for.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            GameObject.all.Clear();
            Engine.routines.Clear();
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active);
        }
    }
}
