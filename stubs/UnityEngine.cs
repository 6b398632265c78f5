// Stand-in for the game engine's core API (UnityEngine), not the engine itself: only the members
// that src/ calls, and Host, the engine's side that runs the frames. Nothing is drawn, no physics,
// no sound is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null reads as false in this stub; in Unity a destroyed object also reads as false.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// This makes an empty, active object named after the original plus "(Clone)", with the
        /// given pose, and copies no components or children, unlike Unity's full clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.inScene)
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> inScene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, whereas Unity gives a plain
            // Transform to objects outside a canvas.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            inScene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching an object off calls no OnDisable in this stub, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value && activeInHierarchy)
                Enable();
        }

        private void Enable()
        {
            foreach (Component component in components.ToArray())
                component.Enable();
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active)
                    child.gameObject.Enable();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
                component.Enable();
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return inScene.Find(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>The host's way to deliver an animation event.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                (component as MonoBehaviour)?.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Enable()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private bool awoken;
        internal bool started;

        /// <summary>Awake once, then OnEnable, as the object becomes active.</summary>
        internal override void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
                Call("OnEnable");
        }

        internal void Call(string method)
        {
            // A Start that returns IEnumerator is called and its enumerator dropped, so its body
            // never runs, whereas Unity runs it as a coroutine.
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            info?.Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>
        /// What each yield returns is never read, so the coroutine resumes on the very next frame,
        /// unlike Unity, which honours WaitForSeconds and similar.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.coroutines.Add(routine);
        }
    }

    /// <summary>The engine's part, which src/ never calls: frames and the keys held down.</summary>
    public static class Host
    {
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>One frame: Starts, Updates, due Invokes, then one step of each coroutine.</summary>
        public static void Frame(float delta)
        {
            Time.frameCount++;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.inScene)
                behaviours.AddRange(go.GetComponents<MonoBehaviour>());

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Runs(behaviour))
                    behaviour.Call("Update");
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.due <= Time.time && invokes.Remove(invoke))
                    invoke.owner.Call(invoke.method);
            }
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            }
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy && GameObject.inScene.Contains(behaviour.gameObject);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Only world values are kept: moving a parent does not move its children, and
        /// localRotation is the same as rotation, unlike Unity.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;

        /// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            float left = position.x - pivot.x * sizeDelta.x;
            float bottom = position.y - pivot.y * sizeDelta.y;
            corners[0] = new Vector3(left, bottom, position.z);
            corners[1] = new Vector3(left, bottom + sizeDelta.y, position.z);
            corners[2] = new Vector3(left + sizeDelta.x, bottom + sizeDelta.y, position.z);
            corners[3] = new Vector3(left + sizeDelta.x, bottom, position.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.position;
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
        public static int frameCount;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.HeldKeys.Contains(key);
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Nothing turns isPlaying false again except a Play with no clip, whereas in Unity it
            // turns false when the sound ends.
            isPlaying = clip != null;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            isPlaying = true;
        }
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // Torque times the frame delta goes straight into angularVelocity, the mode is
            // ignored, and nothing turns the object, unlike Unity; on an unrotated object, (50, 0,
            // 0) adds about 0.83 a frame at 60 frames a second and reaches the cap of 7 on the
            // ninth frame.
            angularVelocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            return floats.TryGetValue(nameID, out float value) ? value : 0;
        }
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count;
            return id;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
