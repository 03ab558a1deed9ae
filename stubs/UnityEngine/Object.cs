// Stands in for Unity's engine (see README.md): objects, components and transforms as plain
// bookkeeping, with only the members the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Matrix = System.Numerics.Matrix4x4;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return obj != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal Object Copy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes here. Likewise, the plain `enabled` field runs no callbacks,
        /// whereas Unity calls `OnEnable` or `OnDisable` on the components.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component
        {
            // Only the instance is created and attached here. Unity runs the new component's
            // `Awake` during `AddComponent`.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            return component;
        }
        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        /// <summary>An active object by name, or by a path such as "pista/carroBot1".</summary>
        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(o => o.transform.Path == name || o.transform.Path.EndsWith("/" + name));
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(o => o.tag == tag).ToArray(); }

        /// <summary>Unity's Instantiate: a copy of this object and its children, whose references
        /// to parts of the original point to the matching parts of the copy.</summary>
        internal GameObject Clone()
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(this, null, map);
            foreach (Component component in map.Values.OfType<Component>())
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object original && map.TryGetValue(original, out Object mapped))
                            field.SetValue(component, mapped);
                        else if (value is Array array)
                            field.SetValue(component, array.Clone());
                    }
            return copy;
        }
        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, whereas Unity's `Instantiate` appends "(Clone)".
            // Fields are copied with `MemberwiseClone`, so lists and other non-array references
            // stay shared with the original.
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component c = (Component)component.Copy();
                copy.Attach(c);
                map[component] = c;
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>Local position, rotation and scale; the world values follow from the parents.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        /// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        /// <summary>
        /// Only world position and rotation are kept. Unity also adjusts `localScale` to keep the
        /// world scale, but here `localScale` is left as it was.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays)
                return;
            position = p;
            rotation = r;
        }

        Matrix LocalToWorld
        {
            get
            {
                Matrix local = Matrix.CreateScale(localScale.N) * Matrix.CreateFromQuaternion(localRotation.N) * Matrix.CreateTranslation(localPosition.N);
                return parentTransform == null ? local : local * parentTransform.LocalToWorld;
            }
        }

        public Vector3 position
        {
            get { return new Vector3(LocalToWorld.Translation); }
            set
            {
                Matrix.Invert(parentTransform == null ? Matrix.Identity : parentTransform.LocalToWorld, out Matrix inverse);
                localPosition = new Vector3(System.Numerics.Vector3.Transform(value.N, inverse));
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 forward = worldPosition - position;
            if (forward.N.LengthSquared() > 0)
                rotation = Quaternion.LookRotation(forward, worldUp);
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal string Path { get { return parentTransform == null ? name : parentTransform.Path + "/" + name; } }
    }
}
