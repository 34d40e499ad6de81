// Stand-in for Unity's engine (UnityEngine): the objects of a scene and their components, kept in memory.
// Only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The copy is named "<name>(Clone)" and stands at the original's position.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            return copy;
        }

        // Takes the object out of the scene: Find no longer finds it and its behaviours stop.
        public static void Destroy(GameObject obj)
        {
            Engine.scene.Remove(obj);
            Engine.kept.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj) => Engine.kept.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        // Calls Awake at once on an active object, as Unity does.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeSelf)
                Engine.Call(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // An active object of the scene with that name, else null.
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform
    {
        public Vector3 position;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to the first yield at once, and goes on once a WaitForSeconds has passed in game time.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.Later(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }

        // Calls the method, private ones too, after that much game time.
        public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Call(this, methodName));
    }
}
