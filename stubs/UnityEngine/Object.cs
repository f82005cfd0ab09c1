// A plain stand-in of the Unity engine, so that the game's scripts run here: objects, components
// and transforms. Written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Each object keeps its own name here, so a component's name is not its GameObject's; in
        /// Unity, a component's name reads and writes its GameObject's name.
        /// </summary>
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be destroyed here; Unity's Destroy also takes a single component
        /// or any other Object.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.destroyQueue.Add((obj, Time.time + t));
        public static void DestroyImmediate(GameObject obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) =>
            Engine.Copy(original, position, rotation, parent);
        /// <summary>The components of type T on active objects of the running scene.</summary>
        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building) Engine.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (!Engine.building) Engine.Awaken(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position follows the parent; rotation and scale are kept as told.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }
        /// <summary>
        /// Gives the local Euler angles alone; in Unity, rotation is the world rotation, which
        /// includes each parent's rotation.
        /// </summary>
        public Quaternion rotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }
        /// <summary>Setting it keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Moves along the world axes; by default, Unity's Translate moves along the object's own
        /// rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.timers.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Advance(new Coroutine { owner = this, routine = routine });
        /// <summary>Unity's log, not the screen.</summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}
