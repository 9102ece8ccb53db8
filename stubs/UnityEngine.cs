// A plain stand-in of the Unity engine (UnityEngine), not Unity: objects, components, transforms and the
// frame loop, with the members the scripts call and the few the host (Example/) needs to run frames.
// There is no physics, rendering, audio or animation here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this one overloads neither == nor the bool conversion, so a destroyed
    /// object still tests as non-null.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A GameObject goes at the end of the frame; a component stops answering GetComponent at once.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                Engine.toDestroy.Add(go);
            else if (obj is Component c)
            {
                // A destroyed component is dropped at once and gets no OnDestroy here, while Unity
                // defers destruction until after the current update loop and then calls OnDestroy.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// The clone's scripts get Awake only at the next Engine.Frame, as do components from
        /// AddComponent; Unity calls Awake inside Instantiate or AddComponent when the object is
        /// active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        // A new object is a root of the loaded scene; a host that leaves one out (a prefab) removes it from Engine.roots.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag changes here: unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Unity skips this object itself when it is inactive; this stub checks it whatever its
        /// state and skips only inactive children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A name that no behaviour defines is ignored silently here; Unity's default options
            // log an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// Only a whole name matches here; Unity also takes a slash-separated path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Active().Find(g => g.name == name); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().Find(g => g.tag == tag); }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name, transform.GetType()) { tag = tag, activeSelf = activeSelf };
            clone.transform.Attach(parent);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// A shallow copy: fields that point at objects inside the copied hierarchy still point at
        /// the original's, whereas Unity's Instantiate remaps them to the clone.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }

        public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.body == routine); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, at = Time.time + time }); }

        public static void print(object message) { Debug.Log(message); }
    }

    // Local values are relative to the parent; position and rotation are in the world (parents' scale left out).
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // Keeps the world position and rotation.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Attach(newParent);
            position = worldPosition;
            rotation = worldRotation;
        }

        internal void Attach(Transform newParent)
        {
            Detach();
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this); else Engine.roots.Add(gameObject);
        }

        internal void Detach()
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void Translate(Vector3 translation) { localPosition = localPosition + localRotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform { }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // The host's side: the loaded scene's roots and the frame. A frame of 1/60 s advances the time, loads a pending
    // scene, calls Awake, Start and Update, then due Invokes and coroutines, and removes what was destroyed in it.
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        internal static readonly List<AudioSource> playing = new List<AudioSource>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public float at;
            public int frame;
            public bool Gone { get { return owner.destroyed || owner.gameObject.destroyed; } }
            // Due once the frame's end reaches the time asked (a null yield: the next frame; an AsyncOperation: when done).
            public bool Due { get { return body?.Current is AsyncOperation op ? op.isDone : Time.frameCount >= frame && Time.time + Time.deltaTime >= at; } }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Time.frameCount++;
            SceneManager.Step();
            List<MonoBehaviour> behaviours = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Live(b)))
                Call(b, "Update");
            foreach (Routine r in invokes.ToArray())
            {
                if (r.Gone)
                    invokes.Remove(r);
                else if (r.Due && invokes.Remove(r))
                    Call(r.owner, r.method);
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.Gone)
                    routines.Remove(r);
                else if (r.Due && routines.Remove(r))
                    Step(r);
            }
            foreach (GameObject g in toDestroy.ToArray())
                if (!g.destroyed)
                {
                    g.transform.Detach();
                    Kill(g);
                }
            toDestroy.Clear();
            playing.ForEach(a => a.isPlaying = false);
            playing.Clear();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) { return b.enabled && !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

        internal static void Step(Routine r)
        {
            if (!Call(r.owner, () => r.body.MoveNext()))
                return;
            // Only WaitForSeconds, null and AsyncOperation yields wait here; a yielded IEnumerator
            // is not run as a nested coroutine as Unity runs it, and only makes the routine due
            // again.
            r.at = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            r.frame = r.body.Current == null ? Time.frameCount + 1 : 0;
            routines.Add(r);
        }

        // As in Unity, a script that woke gets OnDestroy when its object goes, also when the scene unloads.
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                Call(b, "OnDestroy");
            foreach (Transform child in g.transform)
                Kill(child.gameObject);
        }

        internal static void Unload()
        {
            roots.ToList().ForEach(Kill);
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            toDestroy.Clear();
        }

        internal static List<GameObject> Active()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, list);
            return list;
        }

        static void Collect(GameObject g, List<GameObject> list)
        {
            if (!g.activeSelf)
                return;
            list.Add(g);
            foreach (Transform child in g.transform)
                Collect(child.gameObject, list);
        }

        // Messages are found by name whatever their access; one that takes an argument gets the value sent.
        internal static void Call(object target, string name, object value = null)
        {
            (Type, string) key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                Call(target, () => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        // As in Unity, a script's exception is logged and the frame goes on.
        static bool Call(object target, Func<object> call)
        {
            try
            {
                return call() is true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in " + target.GetType().Name + ": " + (e is TargetInvocationException ? e.InnerException : e));
                return false;
            }
        }
    }
}
