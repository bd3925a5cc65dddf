// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): the members the game's scripts call, with Unity's documented
// lifecycle. Messages such as Awake, OnEnable, Start and Update are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Host.pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null) gameObject.DestroyNow();
            else if (component != null) component.DestroyNow();
        }

        /// <summary>
        /// Copies a GameObject (or a component's GameObject) with its children and components.
        /// References into the copied hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private and non-serialized ones
                    // included, with only delegates skipped; Unity's Instantiate copies only
                    // serialized fields, so state that Unity would reset survives a clone in this
                    // stub.
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
            if (source is Behaviour) ((Behaviour)target).enabled = ((Behaviour)source).enabled;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            IList list = value as IList;
            if (obj != null) return map.ContainsKey(obj) ? map[obj] : obj;
            // A value that is neither an engine object nor a list is passed on as the same
            // reference, so an instance of a serializable class is shared between original and
            // copy; Unity gives the clone its own copy of such a field.
            if (list == null || value is string) return value;
            IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (copy is Array) copy[i] = Remap(list[i], map);
                else copy.Add(Remap(list[i], map));
            }
            return copy;
        }

        /// <summary>Components of type T on active scene objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in GameObject.SceneObjects())
            {
                if (gameObject.activeInHierarchy) found.AddRange(gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool active = true;

        public int layer;
        public string tag = "Untagged";

        /// <summary>A UI component among the types gives the object a RectTransform, as in Unity.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.Exists(types, type => type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)) ? new RectTransform() : new Transform();
            Attach(transform);
            Transform.roots.Add(transform);
            all.Add(this);
            foreach (Type type in types)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Neither an asset nor under one, and not destroyed.</summary>
        internal bool inScene
        {
            get { return !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.inScene); }
        }

        internal bool live { get { return inScene && activeInHierarchy; } }

        internal static List<GameObject> SceneObjects() { return all.FindAll(gameObject => gameObject.inScene); }

        public static GameObject Find(string name)
        {
            return all.Find(gameObject => gameObject.live && gameObject.name == name);
        }

        public void SetActive(bool value)
        {
            bool was = live;
            active = value;
            if (!was && live) Activate();
            if (was && !live) Deactivate();
        }

        /// <summary>Awake once, then OnEnable, for this object and its active children.</summary>
        internal void Activate()
        {
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null) behaviour.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            Host.coroutines.RemoveAll(coroutine => coroutine.owner.gameObject == this);
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.awake && behaviour.enabled) behaviour.Send("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && live) behaviour.Wake();
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T) return (T)(object)component;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T) found.Add((T)(object)component);
            }
            return found.ToArray();
        }

        /// <summary>Calls the named method on each MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // This stub sends the message even when the object is inactive, and it silently
            // ignores a message that no script receives; Unity sends no messages to inactive
            // objects, and by default it logs an error when there is no receiver.
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null) behaviour.Send(methodName, value);
            }
        }

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                var added = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(added);
                map[component] = added;
            }
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.active = child.gameObject.active;
            }
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (live) Deactivate();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component component in components.ToArray()) component.DestroyNow();
            transform.SetParent(null, false);
            Transform.roots.Remove(transform);
            all.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        internal virtual void DestroyNow()
        {
            if (destroyed) return;
            MonoBehaviour behaviour = this as MonoBehaviour;
            if (behaviour != null && behaviour.awake)
            {
                if (behaviour.enabled && gameObject.live) behaviour.Send("OnDisable");
                behaviour.Send("OnDestroy");
                Host.coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
            }
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>Turning it on or off sends OnEnable or OnDisable to a running script.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.awake && gameObject.live) behaviour.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (enabled) Send("OnEnable");
        }

        /// <summary>Calls a method of that name, public or private, declared here or in a base script.</summary>
        internal void Send(string methodName, object value = null)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || method.GetParameters().Length > 1) continue;
                    try
                    {
                        method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException exception)
                    {
                        // An exception from a message such as Awake or OnEnable is rethrown to
                        // whoever triggered it, for example AddComponent or SetActive; Unity
                        // instead logs the exception and the call that triggered the message
                        // returns normally.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Begin(this, routine);
        }
    }
}
