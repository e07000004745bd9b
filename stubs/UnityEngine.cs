// Stand-in for the UnityEngine types that the scripts use: plain C# objects with no physics and
// no drawing, holding what the scripts set so that the host can read it back. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be passed here, because the cast fails for any other Object;
        /// Unity's Destroy also accepts components and assets.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);

        /// <summary>A copy of a GameObject, with its tag and a copy of each component, placed at
        /// position and rotation; its behaviours start anew.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components)
                if (!(component is Transform))
                {
                    var clone = (Component)component.MemberwiseClone();
                    clone.gameObject = copy;
                    if (clone is MonoBehaviour behaviour)
                        behaviour.started = false;
                    copy.components.Add(clone);
                }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        /// <summary>
        /// A tag that no active object carries gives null, as in Unity. A tag that was never
        /// defined also gives null here, whereas Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.scene.Find(obj => obj.activeSelf && obj.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>Calls the method of that name, private or not, on each behaviour of this
        /// active object, as physics does with OnTriggerEnter and OnTriggerExit.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Unity's SendMessage by default logs an error when no script has the method; here
            // such a call does nothing.
            if (!activeSelf)
                return;
            foreach (var component in components.ToArray())
                component.GetType().GetMethod(methodName, Engine.AnyMethod)
                    ?.Invoke(component, new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the process; unset keys read as 0, 0 and "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var value) && value is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string s ? s : "";
        public static void DeleteAll() => values.Clear();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Euler angles in degrees, 0 to 360, as Unity gives them (z, then x, then y).</summary>
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>Keeps each parameter as set; a trigger reads true once fired.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, since no clip plays here; Unity's AudioSource also
        /// turns it false once its clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Canvas : Behaviour { }
}
