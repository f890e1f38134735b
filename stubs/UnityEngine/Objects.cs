// Stand-in for the Unity engine (not a rebuild): the object model that the game's scripts use,
// GameObject, Component, Behaviour, MonoBehaviour and Transform, driven by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        /// <summary>A component's name is its object's.</summary>
        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        /// <summary>
        /// Passing a component throws InvalidCastException in this stub, whereas Unity accepts a
        /// component and keeps its whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad((GameObject)target); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.LiveComponents().OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal Scene scene;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        /// <summary>Joins the scene that is being built; outside a scene builder it is a prefab.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            scene = Engine.building;
            if (scene != null) scene.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsLive { get { return scene != null && scene.live && !destroyed; } }

        public void SetActive(bool value) { Engine.SetActive(this, value); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) { return Engine.LiveObjects().FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>This object's components and those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(gameObject, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Collect(child.gameObject, found);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Position, scale and a z rotation in degrees, local to the parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public float localAngle;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                GameObject go = gameObject;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else if (go.scene != null) go.scene.roots.Remove(go);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    Engine.SetScene(go, value.gameObject.scene);
                }
                else if (go.scene != null) go.scene.roots.Add(go);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal void SetParentQuietly(Transform value)
        {
            parentTransform = value;
            value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only the z angle is applied in this stub, and the x and y angles are ignored; Unity
        /// rotates about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + Turn(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), localAngle);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 p = Turn(inParent - localPosition, -localAngle);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float value, float scale) { return scale == 0 ? 0 : value / scale; }

        static Vector3 Turn(Vector3 p, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            return new Vector3(p.x * cos - p.y * sin, p.x * sin + p.y * cos, p.z);
        }
    }
}
