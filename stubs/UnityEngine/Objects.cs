/*
 * Stand-in for the game engine (not the engine itself): game objects, components, transforms and
 * behaviours, with only the members that src/ calls. Positions are kept in world space; a parent
 * only decides whether its children count as active and lets Find look them up by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class GameObject
    {
        public string name;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        public Transform transform { get; private set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                // Switching an object off calls no OnDisable here, unlike Unity.
                Loop.WakeActive();
            }
        }

        /// <summary>
        /// A Transform subclass such as RectTransform takes the place of the plain Transform, as it
        /// does in the engine.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform replacement)
            {
                replacement.parent = transform.parent;
                replacement.children.AddRange(transform.children);
                foreach (Transform child in replacement.children)
                {
                    child.parentTransform = replacement;
                }
                transform.parent = null;
                transform = replacement;
                return component;
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Awake waits for Loop.Begin when the component is added before it, unlike Unity,
                // which calls Awake during AddComponent on an active object.
                Loop.Register(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            if (transform is T found)
            {
                return found;
            }
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Looks among the direct children by name; null when none has it.
        /// </summary>
        public Transform Find(string childName)
        {
            // A path with slashes finds nothing in this stub, unlike Unity, which follows it down
            // through the children.
            return children.Find(child => child.gameObject.name == childName);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Loop.StartCoroutine(this, routine);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
