// Stand-in for Unity's objects and components (UnityEngine): GameObject, Transform, the behaviours,
// Camera, sprites, textures, audio, Animator and NavMeshAgent. They hold their values; what the
// engine would compute is set by the host or derived from positions. Not Unity: only what the
// game and its host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        // A destroyed object, or a component of a destroyed GameObject, is false.
        public static implicit operator bool(Object o) =>
            o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
        /// <summary>
        /// Destruction takes effect at once here, while Unity defers it to the end of the frame.
        /// Unlike Unity, destroying a GameObject leaves its children in the scene and still active.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g) PlayerLoop.objects.Remove(g);
            if (o is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type t in components) AddComponent(t);
            PlayerLoop.objects.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable runs.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        /// <summary>Calls the named method on every MonoBehaviour of this object, as the host delivers messages.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unlike Unity, this sends to an inactive object too, and a message nobody receives is
            // silently dropped, where Unity's default reports an error.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !destroyed) m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the local values.</summary>
        public Transform parent
        {
            get => parentTransform;
            // In Unity, assigning parent keeps the world position. Here the local values stay
            // instead, so the world position shifts unless the new parent sits at the origin,
            // unrotated and unscaled.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Transform FindChild(string name) => children.Find(c => c.name == name);
    }

    /// <summary>A plain orthographic camera: one screen pixel is one world unit in its own plane.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => PlayerLoop.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
    }

    /// <summary>The engine's log goes to standard error, as a player's log goes beside its screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// These draw nothing, while Unity draws such rays and lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Finds a placeholder asset shipped under Resources/ beside the game, else null.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>Plays nothing; PlayDelayed starts isPlaying once its delay has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public AudioRolloffMode rolloffMode;
        public float volume = 1, pitch = 1;
        float playsFrom = -1;
        public bool isPlaying => playsFrom >= 0 && Time.realtimeSinceStartup >= playsFrom;
        public void PlayDelayed(float delay) => playsFrom = Time.realtimeSinceStartup + delay;
        public void Stop() => playsFrom = -1;
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Holds speed, controller and the float parameters the host sets.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    /// <summary>Holds the destination; the host moves the agent, and the distance left is measured from where it stands.</summary>
    public class NavMeshAgent : Behaviour
    {
        public bool autoBraking, pathPending;
        public float stoppingDistance;
        public Vector3 destination;
        public float remainingDistance => Vector3.Distance(transform.position, destination);
    }
}
