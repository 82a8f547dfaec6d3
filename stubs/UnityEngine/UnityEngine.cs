// Stands in for the Unity engine: no rendering, no physics. The host builds each scene, plays frames
// with Application.Frame and builds a scene again when Application.LoadLevel hands it the name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a + b * -1;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
        public Vector3 forward
        {
            get
            {
                double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
                return new((float)(Math.Sin(y) * Math.Cos(x)), (float)(0 - Math.Sin(x)), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }
    }

    public class GameObject
    {
        internal static List<GameObject> scene = new();
        internal List<Component> components = new();
        public string name, tag;
        public Transform transform = new();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Add(new T());
        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            component.started = false;
            components.Add(component);
            component.Call("Awake");
            return component;
        }
        /// <summary>
        /// A message that no component takes is ignored silently here, whereas Unity's default
        /// SendMessage logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (Component component in components)
                component.Call(method, value);
        }
        /// <summary>
        /// This stub includes inactive objects and accepts any tag, unlike Unity, which returns
        /// only active objects and throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();
    }

    public class Component
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
                copy.Add((Component)component.MemberwiseClone());
            return copy;
        }
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class MonoBehaviour : Component
    {
        internal static List<IEnumerator> routines = new();
        public bool enabled = true;
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// AddForce has an empty body here, so a force never changes velocity; in Unity the force
        /// acts on the body through physics.
        /// </summary>
        public void AddForce(Vector3 force) { }
    }

    public class Animator : Component
    {
        Dictionary<string, float> floats = new();
        Dictionary<string, bool> bools = new();
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Camera : Component
    {
        /// <summary>
        /// With no object tagged MainCamera, indexing [0] throws here, while Unity's Camera.main
        /// gives null.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public enum TouchPhase { Moved, Stationary }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = { };
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>
        /// This does nothing here; in Unity it starts unloading assets that are no longer
        /// referenced.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static string dataPath = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        public static Action<string> loader;

        public static void LoadLevel(string name)
        {
            GameObject.scene.Clear();
            MonoBehaviour.routines.Clear();
            loader(name);
        }
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in GameObject.scene.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>())
            {
                if (!behaviour.gameObject.activeSelf || !behaviour.enabled)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            foreach (IEnumerator routine in MonoBehaviour.routines.ToArray())
                if (!(routine.Current is WaitForSeconds wait && (wait.seconds -= deltaTime) > 0) && !routine.MoveNext())
                    MonoBehaviour.routines.Remove(routine);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}
