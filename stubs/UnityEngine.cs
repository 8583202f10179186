// A stand-in for the Unity engine, not Unity: only the members this project calls, each doing its work
// (objects in the active scene, instantiating prefabs, timed destroys and the frame loop), so its scripts run here.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// All zeros here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>
        /// Never returns max here, unlike Unity's float Range, which includes it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// Settable fields here, unlike Unity, where both are read-only.
        /// </summary>
        public static float time;
        public static float deltaTime;
    }

    public class Object
    {
        public string name;
        internal float destroyTime = float.PositiveInfinity;

        // Makes "<name>(Clone)" in the active scene, with a copy of each of the original's components and their fields
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            foreach (Component component in original.components)
            {
                Component copy = clone.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, field.GetValue(component));
                }
            }
            return clone;
        }

        // The engine takes it out of the scene at the end of the frame t seconds later
        public static void Destroy(Object obj, float t)
        {
            obj.destroyTime = Time.time + t;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManager.objects.SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // The transform stays out of components, so GetComponent<Transform> gives null here,
            // unlike Unity.
            transform = new Transform { gameObject = this };
            SceneManager.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(System.Type type)
        {
            Component component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    // The engine's part: its prefab assets, and its frame, which advances Time, calls each script's Start once
    // before its first Update, then Update, and takes out of the scene what has been destroyed by then
    public static class Engine
    {
        // A prefab asset, as the engine loads it for a scene: a GameObject kept outside the scene,
        // so no scene load unloads it and it is never started, updated or found
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            SceneManager.objects.Remove(prefab);
            return prefab;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            SceneManager.objects.RemoveAll(o => o.destroyTime <= Time.time);
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(behaviour, null);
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
        static Scene activeScene = new Scene { name = "" };
        internal static List<GameObject> objects = new List<GameObject>();

        public static Scene GetActiveScene() { return activeScene; }

        // Makes the scene active and unloads the objects of the one before
        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            // Unloads at once here, unlike Unity, which finishes a LoadScene in the next frame.
            objects.Clear();
        }
    }
}
