// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour as the game scripts use them. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object reads as null and as false.
        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal virtual void Kill() { destroyed = true; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Host.doomed.Add(obj); }

        /// <summary>
        /// Unity also accepts a Component here and keeps its whole GameObject. In this stub the
        /// cast throws InvalidCastException for anything that is not a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // A RectTransform added to a new object takes the place of its Transform, as for UI objects.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform)
            {
                if (transform == null) components.Add(component); else components[0] = component;
                transform = component as Transform;
            }
            else components.Add(component);
            Host.Wake(this);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.Wake(this); else Host.StopRoutines();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// Unity's Find also takes a path with '/' separators to walk down the hierarchy. In this
        /// stub the whole string must equal one object's name.
        /// </summary>
        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        internal override void Kill()
        {
            base.Kill();
            Host.objects.Remove(this);
            if (transform.parent != null) transform.parent.children.Remove(transform);
            foreach (Component component in components) component.Kill();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    // Positions and rotations compose through the parents; scale does not carry down to children.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null) parent.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set
            {
                localPosition = parentTransform == null ? value
                    : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Unity measures anchoredPosition from the anchors' reference point. In this stub it is
        /// just the x and y of localPosition, and setting it keeps z.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { StartCoroutine(Delay(methodName, time)); }

        IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Send(this, methodName);
        }

        // Runs to its first yield now; Host.Frame resumes it.
        public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Routine { owner = this, body = routine }); }

        // Only a coroutine started by its method's name stops by that name, as in Unity, and the
        // scripts start none that way.
        public void StopCoroutine(string methodName) { }

        // An Invoke runs as a coroutine here, so this ends it too.
        public void StopAllCoroutines() { Host.StopRoutines(this); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
