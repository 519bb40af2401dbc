// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with the plain behaviour the game's scripts call and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed, doomed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal virtual bool Dead { get { return destroyed; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.Dead; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Dead; }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Gives only the name, unlike Unity, which also names the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Only a GameObject is passed on; any other T reaches Engine.Clone as null, unlike Unity,
        /// which copies a component's GameObject and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone(original as GameObject); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool prefab;
        internal int bornFrame;
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            bornFrame = Time.frameCount;
            components.Add(new Transform { gameObject = this });
            if (!prefab) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T added = (T)Activator.CreateInstance(typeof(T));
            added.gameObject = this;
            if (added is Transform rect)
            {
                rect.CopyPose(transform);
                components[0] = rect;
                return added;
            }
            // A null public List<> field starts as an empty list, as the engine's serialization does.
            foreach (var field in typeof(T).GetFields())
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(added) == null)
                    field.SetValue(added, Activator.CreateInstance(field.FieldType));
            components.Add(added);
            if (!prefab && added is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            return added;
        }

        public static GameObject Find(string name) { return Engine.SceneObjects.FirstOrDefault(go => go.name == name); }
        /// <summary>
        /// A tag that is not defined gives no match here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects.Where(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Dead { get { return destroyed || gameObject.Dead; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
        public static void print(object message) { Engine.Print(message); }
    }

    /// <summary>World position, z angle and scale; the children follow their parent's moves and turns.</summary>
    public class Transform : Component
    {
        Vector3 pos;
        float angle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return pos; }
            set
            {
                Vector3 shift = value - pos;
                pos = value;
                foreach (Transform child in children) child.position += shift;
            }
        }

        public Quaternion rotation { get { return new Quaternion(angle); } set { Rotate(new Vector3(0f, 0f, value.z - angle)); } }
        /// <summary>
        /// The angle is not wrapped into 0 to 360 as in Unity: after two Rotate calls of -90 this
        /// gives -180, where Unity gives 180.
        /// </summary>
        public Vector3 eulerAngles { get { return new Vector3(0f, 0f, angle); } }

        /// <summary>
        /// Only eulers.z is used; Unity also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) { Turn(pos, eulers.z); }

        void Turn(Vector3 pivot, float degrees)
        {
            float rad = degrees * Mathf.Deg2Rad, c = Mathf.Cos(rad), s = Mathf.Sin(rad);
            float dx = pos.x - pivot.x, dy = pos.y - pivot.y;
            pos = new Vector3(pivot.x + dx * c - dy * s, pivot.y + dx * s + dy * c, pos.z);
            angle += degrees;
            foreach (Transform child in children) child.Turn(pivot, degrees);
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        internal void CopyPose(Transform from)
        {
            pos = from.pos;
            angle = from.angle;
            localScale = from.localScale;
        }
    }

    public class RectTransform : Transform { }
}
