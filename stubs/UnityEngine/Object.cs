// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): plain C# objects with Unity's fake null, active flags and
// the lookups that stand in for a scene file. Not the engine; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public string name
        {
            get { return _name; }
            set { _name = value ?? ""; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // Unity's fake null: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Marks the root of the hierarchy even for a child object, unlike Unity, which
                // only keeps root objects and warns otherwise.
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // worldPositionStays is ignored here.
            return Engine.Instantiate(original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        // Templates (prefabs, Resources assets) live outside the scene and never run.
        internal bool isAsset;
        private Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, unlike Unity, where a plain GameObject has a
            // Transform.
            _transform = new RectTransform();
            _transform.Attach(this);
            components.Add(_transform);
            Engine.AddRoot(this);
        }

        internal GameObject(string name, Transform parent, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new RectTransform();
            _transform.Attach(this);
            components.Add(_transform);
            if (parent != null)
            {
                _transform.SetParentInternal(parent);
            }
            else if (!asset)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset)
                {
                    return false;
                }
                for (Transform t = _transform; t != null; t = t.parentInternal)
                {
                    if (!t.gameObject.activeSelfFlag || t.gameObject.isAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now)
            {
                Engine.Activate(this);
            }
            else if (was && !now)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.FillAssets(c);
            if (activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        // As the scene would hold it: a missing component of a concrete type is added on first use.
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Unlike Unity, which returns null, a missing component is added here when
            // Engine.CanAdd allows it.
            if (c == null && Engine.CanAdd(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        // Finds an active object by name (or a/b path); where the scene has none, it is created
        // under the object whose script is running, else at the scene root.
        public static GameObject Find(string name)
        {
            GameObject found = Engine.FindActive(name);
            if (found != null)
            {
                return found;
            }
            GameObject owner = Engine.CurrentObject;
            Transform parent = owner != null ? owner.transform : null;
            GameObject created = null;
            // Unlike Unity's GameObject.Find, which returns null, each path part that is not found
            // is created.
            foreach (string part in name.Split('/'))
            {
                created = parent != null ? parent.Find(part).gameObject : new GameObject(part);
                parent = created.transform;
            }
            return created;
        }
    }

    public class Component : Object
    {
        private GameObject _gameObject;
        internal bool awoken;
        internal bool started;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public new string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        // What the component shows, for the screen dump.
        internal virtual string Describe()
        {
            return null;
        }

        public override string ToString()
        {
            return (_gameObject != null ? _gameObject.name : "") + " (" + GetType().Name + ")";
        }
    }

    public class Transform : Component
    {
        internal Transform parentInternal;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentInternal; }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentInternal != null)
                {
                    t = t.parentInternal;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get
            {
                Vector3 p = localPosition;
                for (Transform t = parentInternal; t != null; t = t.parentInternal)
                {
                    // Only local offsets are added, so parent rotation and scale are ignored,
                    // unlike Unity.
                    p = new Vector3(p.x + t.localPosition.x, p.y + t.localPosition.y, p.z + t.localPosition.z);
                }
                return p;
            }
            set
            {
                Vector3 p = parentInternal != null ? parentInternal.position : Vector3.zero;
                localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A child by name (or a/b path), active or not; where the scene has none, it is created.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                // Unlike Unity's Transform.Find, which returns null for a missing child, the child
                // is created here.
                if (next == null)
                {
                    next = new GameObject(part, t, gameObject.isAsset).transform;
                }
                t = next;
            }
            return t;
        }

        public void SetParent(Transform p)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentInternal == null)
            {
                Engine.RemoveRoot(gameObject);
            }
            // localPosition is kept, so the world position moves with the new parent, unlike
            // Unity's SetParent, which keeps the world position by default.
            SetParentInternal(p);
            if (p == null && !gameObject.isAsset)
            {
                Engine.AddRoot(gameObject);
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now)
            {
                Engine.Activate(gameObject);
            }
            else if (was && !now)
            {
                Engine.Deactivate(gameObject);
            }
        }

        internal void SetParentInternal(Transform p)
        {
            if (parentInternal != null)
            {
                parentInternal.children.Remove(this);
            }
            parentInternal = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.CallByName(this, methodName));
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time);
        }
    }

    public class ScriptableObject : Object
    {
    }
}
