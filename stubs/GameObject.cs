// Stand-in for Unity's UnityEngine.GameObject: a scene object with its components and children.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool inScene;

        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, new Transform(), true)
        {
        }

        internal GameObject(string name, Transform transform, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            this.transform = transform;
            Attach(transform);
            if (inScene)
                scene.Add(this);
        }

        #region Components
        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            // Awake runs at once even on an inactive object; Unity holds it back until the object
            // becomes active.
            if (inScene)
                (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
        #endregion

        #region Scene
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is matched whole here, whereas Unity reads it as a path
            // through parents.
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal void RemoveFromScene()
        {
            transform.SetParent(null);
            foreach (GameObject go in Tree())
                scene.Remove(go);
        }

        IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }
        #endregion

        #region Copies
        // The whole tree is copied before any Awake runs.
        internal override Object Clone()
        {
            GameObject copy = CopyTree();
            // Awake runs on every copied behaviour, active or not; Unity skips objects
            // instantiated inactive until they are activated.
            foreach (GameObject go in copy.Tree())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
                    behaviour.Call("Awake");
            return copy;
        }

        GameObject CopyTree()
        {
            GameObject copy = new GameObject(name, (Transform)transform.Clone(), true) { activeSelf = activeSelf };
            foreach (Component component in components.Skip(1))
                copy.Attach((Component)component.Clone());
            foreach (Transform child in transform)
                child.gameObject.CopyTree().transform.SetParent(copy.transform);
            return copy;
        }
        #endregion
    }
}
