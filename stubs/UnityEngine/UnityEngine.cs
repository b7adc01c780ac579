// A plain stand-in for the Unity engine, so that the game's scripts build and run without it: no
// rendering, no sound output, PlayerPrefs kept in memory, scenes not loaded from files (a load only
// renames the active scene and restarts its clock). PlayerLoop.Frame plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<Object> all = new List<Object>();

        public Object()
        {
            all.Add(this);
        }

        public string name { get; set; }

        /// <summary>
        /// This removes the object at once, unlike Unity, which destroys at the end of the frame. A
        /// destroyed GameObject's children are only unparented here and stay in the object list,
        /// whereas Unity destroys them too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            all.Remove(obj);
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.SetParent(null);
                all.RemoveAll(o => gameObject.components.Contains(o));
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        /// <summary>
        /// This does nothing in the stub; LoadScene here destroys no objects, so everything
        /// outlives a scene change anyway.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Unlike Unity, the copy gets no children, its components share references through a
        /// shallow field copy, and its Awake waits for the next Frame instead of running during the
        /// call.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                all.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return all.OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return all.OfType<GameObject>().FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public new string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public static readonly Vector3 zero = new Vector3();

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            bools.TryGetValue(name, out value);
            return value;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public float spatialBlend;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// This only sets a flag, which stays true until Stop; in Unity a non-looping clip stops
        /// playing when it ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// One frame: Awake once, then Start once, then Update, for the MonoBehaviours of active
    /// objects in creation order.
    /// </summary>
    public static class PlayerLoop
    {
        private static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            List<MonoBehaviour> behaviours = Object.all.OfType<MonoBehaviour>().ToList();
            Call(behaviours, "Awake", awoken);
            Call(behaviours, "Start", started);
            Call(behaviours, "Update", null);
        }

        private static void Call(List<MonoBehaviour> behaviours, string methodName, HashSet<MonoBehaviour> once)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Object.all.Contains(behaviour) && behaviour.gameObject.activeSelf && (once == null || once.Add(behaviour)))
                {
                    MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method != null)
                    {
                        method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// This only renames the active scene and resets the level clock, immediately. Unity loads
        /// the scene on the next frame and destroys objects not marked DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            activeScene.name = sceneName;
            Time.timeSinceLevelLoad = 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
