// Stands in for Unity's engine (see README.md): objects, components and the transform hierarchy,
// written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceID = 1;
        readonly int instanceID = nextInstanceID++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceID;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                World.destroyQueue.Add(obj);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component component in World.components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// A destroyed object equals null and converts to false.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = (object)a == null || a.destroyed;
            bool bIsNull = (object)b == null || b.destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T));
            World.FillEmptySerializedFields(instance);
            return instance;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentList = new List<Component>();
        internal Transform transformComponent;
        internal int sceneHandle;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            sceneHandle = World.NewObjectSceneHandle();
            World.objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform { get { return transformComponent; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformComponent.parentTransform;
                return active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Activating calls Awake on scripts that never had it, and OnEnable; deactivating calls
        /// OnDisable and stops the coroutines below this object.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
                {
                    World.Refresh(behaviour);
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        void Attach(Component component)
        {
            component.owner = this;
            if (component is Transform t)
            {
                transformComponent = t;
            }
            componentList.Add(component);
            World.components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds what RequireComponent asks for first. A script on an active object gets Awake and
        /// OnEnable at once, unless a scene is being built.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            if (type == typeof(RectTransform) && !(transformComponent is RectTransform))
            {
                RectTransform rect = new RectTransform();
                rect.TakePlaceOf(transformComponent);
                componentList.Remove(transformComponent);
                World.components.Remove(transformComponent);
                Attach(rect);
                return rect;
            }
            // A plain Transform added here becomes a second one and takes over transform, where
            // Unity refuses a second Transform and returns null.
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                World.FillEmptySerializedFields(behaviour);
                World.behaviours.Add(behaviour);
                World.Refresh(behaviour);
            }
            return component;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component component in componentList)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Also finds interfaces that a component implements.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component component in componentList)
            {
                if (!component.destroyed && component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in componentList)
            {
                if (!component.destroyed && component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transformComponent.children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject obj in World.objects)
            {
                if (obj.tag == tag && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            // Any tag no live object carries gives null here, even a tag never defined, unlike
            // Unity, which throws for an undefined tag.
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transformComponent; } }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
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
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        World.Refresh(behaviour);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled and on an active object: what takes part in a frame.
        /// </summary>
        internal bool IsLive
        {
            get { return !destroyed && isEnabled && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// A device's own step in each frame, after the scripts' Update.
        /// </summary>
        internal virtual void Advance()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnableCalled;
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield at once; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            World.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue = Vector3.zero;
        Quaternion localRotationValue = Quaternion.identity;

        public Vector3 position
        {
            // There is no scale in this stub, so position, rotation and InverseTransformVector
            // leave scale out, unlike Unity, where a parent's scale changes a child's world
            // position.
            get { return parentTransform == null ? localPositionValue : parentTransform.position + parentTransform.rotation * localPositionValue; }
            set { localPositionValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        internal Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>
        /// Turns about the object's own axes, Z then X then Y.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            localRotationValue = localRotationValue * Quaternion.Euler(eulers);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            return Quaternion.Inverse(rotation) * vector;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>
        /// A child by name, or a path of names separated by '/'.
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        internal void TakePlaceOf(Transform old)
        {
            localPositionValue = old.localPositionValue;
            localRotationValue = old.localRotationValue;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
            foreach (Transform child in old.children)
            {
                child.parentTransform = this;
                children.Add(child);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
        internal Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
