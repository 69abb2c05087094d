// Stand-in for the Unity engine, which does not run here: only what the scripts call. Awake runs
// when a script is added, Start once, when its object is first active. No frames pass.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                // Copies the object and its children under their own names. Unity's Instantiate
                // appends (Clone) to the new root's name, as is done below for other objects.
                return ((GameObject)original).Copy();
            }
            // Copies only the component, shallowly, so its gameObject is still the original's.
            // Unity instead clones the component's whole GameObject.
            Object copy = (Object)original.MemberwiseClone();
            copy.name += "(Clone)";
            return copy;
        }

        /// <summary>
        /// Only detaches the object from its parent and leaves it in place; Unity destroys it at
        /// once.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).transform.parent = null;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Activate();
        }

        void Activate()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                script.RunStart();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                script.Call("Awake", null);
                if (activeInHierarchy)
                {
                    script.RunStart();
                }
            }
            return component;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.Log("Error: SendMessage " + methodName + " has no receiver");
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            foreach (Component component in components)
            {
                if (component != transform)
                {
                    Component clone = (Component)Instantiate(component);
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;

        internal void RunStart()
        {
            if (!started && enabled)
            {
                started = true;
                Call("Start", null);
            }
        }

        internal bool Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        /// <summary>
        /// Calls the method at once and ignores time; Unity calls it after that many seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Call(methodName, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound plays: " + gameObject.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("Particles play: " + gameObject.name);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Gives a new, empty Texture2D named after the path's last part when a matching .png file
        /// lies beside the program. Unity instead loads the asset from a Resources folder.
        /// </summary>
        public static Object Load(string path)
        {
            return File.Exists(AppContext.BaseDirectory + "Resources/" + path + ".png") ? new Texture2D { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// Does nothing here; Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opens " + url);
        }
    }
}
