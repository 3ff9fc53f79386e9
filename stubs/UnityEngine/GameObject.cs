// Stand-in for the Unity engine: game objects and their activation, as Unity orders it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Every live object, in creation order.
        /// </summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal SceneData sceneData;
        [NonSerialized] string objectName;

        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// With RectTransform among the types, the object's transform is a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            objectName = name;
            sceneData = SceneManager.SceneForNewObjects;
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
            }
        }

        public override string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { return new Scene(transform.root.gameObject.sceneData); }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name match is tried here. Unity's GameObject.Find also accepts a path
            // separated by slashes, which this stub never matches.
            return all.FirstOrDefault(x => !x.destroyed && x.name == name && x.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            FireActivation(new List<GameObject> { this });
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                MonoBehaviour.all.Add(mb);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            // Subtree lists objects breadth first, so when matches sit at several depths this
            // returns the shallowest one. Unity searches depth first and may return a different
            // component.
            return Subtree().Where(x => x.activeInHierarchy).Select(x => x.GetComponent<T>()).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Calls the named method on every script of this object that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // An object with no script that has the method gets nothing and no error in this stub.
            // By default, Unity logs an error for a message that has no receiver.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                mb.Send(methodName);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            List<GameObject> nodes = Subtree();
            activeSelf = value;
            FireActivation(nodes);
        }

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].transform.children.Select(x => x.gameObject));
            return list;
        }

        /// <summary>
        /// Brings each script of the given objects in step with its object's state: Awake once on the
        /// first activation, OnEnable when it becomes active and enabled, OnDisable when it stops
        /// being so (which also ends its coroutines). A scene being built gets this after building.
        /// </summary>
        internal static void FireActivation(List<GameObject> nodes)
        {
            if (SceneManager.building != null)
                return;
            foreach (GameObject go in nodes)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (go.destroyed || mb.destroyed)
                        break;
                    bool active = go.activeInHierarchy;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        mb.Send("Awake");
                    }
                    mb.SyncEnabled(active);
                }
            }
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
                c.Teardown();
            destroyed = true;
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        internal virtual void Teardown()
        {
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken)
                    mb.SyncEnabled(gameObject.activeInHierarchy);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }
}
