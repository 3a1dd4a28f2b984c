// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): not the engine, only the members that the game's scripts, the start and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Takes a component off its GameObject, or a GameObject out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            else Engine.objects.Remove((GameObject)obj);
        }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>As in Unity, an added behaviour on an active object is enabled at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Call(behaviour, "OnEnable");
            return component;
        }

        /// <summary>Skips inactive objects and those under an inactive parent.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        /// <summary>The local y axis; the scripts turn only about z.</summary>
        public Vector3 up
        {
            get
            {
                double radians = rotation.eulerAngles.z * System.Math.PI / 180;
                return new Vector3((float)-System.Math.Sin(radians), (float)System.Math.Cos(radians), 0);
            }
        }

        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(
            rotation.eulerAngles.x + eulers.x, rotation.eulerAngles.y + eulers.y, rotation.eulerAngles.z + eulers.z);
    }
}
