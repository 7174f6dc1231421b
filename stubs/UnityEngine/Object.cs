// Stand-in of the Unity engine (not Unity's code): the object model that the game scripts use.
// The scene rules themselves (cloning, messages, destroying) live in Engine.cs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        /// <summary>False for null and for an object that has been destroyed.</summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>Clones the whole hierarchy into the running scene; see Engine.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position);
        }

        /// <summary>Destroys the object and its children at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy((GameObject)obj, t);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;

        internal readonly List<Component> components = new List<Component>();

        internal bool inScene;

        /// <summary>An object made this way is an asset (a prefab): it never runs.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    /// <summary>A circle trigger; it touches another when their centres are nearer than the sum of the radii.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>Marks an object whose colliders report trigger contacts.</summary>
    public class Rigidbody2D : Component
    {
    }
}
