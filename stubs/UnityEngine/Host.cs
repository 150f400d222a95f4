// Stand-in for the Unity engine's player loop. Unity loads the scene, sends the scripts their
// messages, runs the frames and hands out contacts; here the start and the tests call Host to do so.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const double Epsilon = 1e-6;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public double rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Collider2D, Collider2D>> contacts = new List<KeyValuePair<Collider2D, Collider2D>>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static bool loading;
        static int frame;
        internal static double now;

        /// <summary>Every exception a script threw; Unity logs them and goes on, and so does Host.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The project's layer names, as its settings would give them.</summary>
        public static readonly string[] Layers = new string[32];

        static Host()
        {
            Layers[0] = "Default";
            Layers[1] = "TransparentFX";
            Layers[2] = "Ignore Raycast";
            Layers[4] = "Water";
            Layers[5] = "UI";
        }

        public static GameObject[] Roots { get { return roots.ToArray(); } }

        /// <summary>Runs build with every message held back, then wakes the scene as a scene load does.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in roots.ToArray())
                RefreshTree(g);
        }

        /// <summary>Takes the object out of the scene: a prefab that only copies of it enter.</summary>
        public static void Prefab(GameObject prefab)
        {
            prefab.transform.Link(null);
            roots.Remove(prefab);
            MarkAsset(prefab);
        }

        static void MarkAsset(GameObject g)
        {
            g.asset = true;
            foreach (Transform child in g.transform.children)
                MarkAsset(child.gameObject);
        }

        /// <summary>A prefab that Resources.Load(path) returns.</summary>
        public static void Register(string path, GameObject prefab)
        {
            Prefab(prefab);
            resources[path] = prefab;
        }

        internal static Object Load(string path)
        {
            Object found;
            return resources.TryGetValue(path, out found) ? found : null;
        }

        /// <summary>Destroys the whole scene and forgets every invoke, coroutine, contact and prefab.</summary>
        public static void Reset()
        {
            while (roots.Count > 0)
                DestroyNow(roots[roots.Count - 1]);
            invokes.Clear();
            coroutines.Clear();
            contacts.Clear();
            destroys.Clear();
            nextFrame.Clear();
            resources.Clear();
            Errors.Clear();
            frame = 0;
            now = 0;
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.owner = g;
            g.components.Add(c);
        }

        internal static List<GameObject> Walk()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject g in roots)
                Collect(g, all);
            return all;
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform child in g.transform.children)
                Collect(child.gameObject, all);
        }

        // Sends Awake, OnEnable and OnDisable as the behaviour's state asks.
        internal static void Refresh(Behaviour b)
        {
            GameObject g = b.owner;
            if (loading || g == null || g.asset)
                return;
            bool active = !b.destroyed && g.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            // Awake may have changed the state, so it is read again.
            bool wanted = !b.destroyed && b.enabled && g.activeInHierarchy;
            if (wanted && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!wanted && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (!g.activeInHierarchy && b is MonoBehaviour m)
                StopCoroutines(m);
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b)
                    Refresh(b);
            foreach (Transform child in g.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        #region Messages
        // Unity finds a message by name on the script's class, whatever its access, and calls the
        // most derived one.
        static MethodInfo FindMessage(Type type, string name, int arguments)
        {
            string key = type.FullName + "." + name + "/" + arguments;
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == arguments)
                    {
                        found = m;
                        break;
                    }
            messages[key] = found;
            return found;
        }

        internal static bool Send(Behaviour b, string name, params object[] args)
        {
            MethodInfo m = b is MonoBehaviour ? FindMessage(b.GetType(), name, args.Length) : null;
            if (m == null)
                return false;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        static void SendAll(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed)
                    Send(m, name, arg);
        }

        /// <summary>Prints the exception as Unity's console would and keeps it in Errors.</summary>
        public static void Report(Exception e)
        {
            Errors.Add(e);
            string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + trace);
        }
        #endregion

        #region Frames
        /// <summary>Runs frames of Time.fixedDeltaTime each.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        static void Frame()
        {
            frame++;
            // Each frame moves time on by exactly one fixed step and runs FixedUpdate once. Unity
            // ties frame time to the real clock and may run FixedUpdate zero or several times in a
            // frame.
            now = frame * (double)Time.fixedDeltaTime;
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in due)
                a();
            StartPass();
            Broadcast("FixedUpdate");
            MoveBodies();
            StayContacts();
            StartPass();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            RunDestroys();
        }

        /// <summary>What a stand-in answers on the next frame.</summary>
        internal static void OnNextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in Walk())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour m && m.live)
                        all.Add(m);
            return all;
        }

        static void StartPass()
        {
            foreach (MonoBehaviour m in LiveBehaviours())
                if (m.live && !m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in LiveBehaviours())
                if (m.live)
                    Send(m, message);
        }

        static void MoveBodies()
        {
            foreach (GameObject g in Walk())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is Rigidbody2D body && !body.destroyed && !body.isKinematic)
                        {
                            // Bodies move by velocity and angular velocity alone. Unlike Unity's
                            // physics, no gravity, drag, mass or collision acts on them, and
                            // contacts come only from Touch and Part.
                            body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                            body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * Time.fixedDeltaTime));
                        }
        }
        #endregion

        #region Invokes
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = now + time, rate = rate });
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invokes)
                    if (i.due <= now + Epsilon && (next == null || i.due < next.due))
                        next = i;
                if (next == null)
                    return;
                if (next.rate > 0)
                    next.due += next.rate;
                else
                    invokes.Remove(next);
                if (next.owner == null)
                {
                    invokes.Remove(next);
                    continue;
                }
                if (!Send(next.owner, next.method))
                    Console.WriteLine("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, lastFrame = frame };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner)
                    co.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    break;
                }
                if (co.done)
                    break;
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is WaitForSeconds w)
                    co.resumeAt = now + w.seconds;
                break;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForSeconds)
                return now + Epsilon >= co.resumeAt;
            if (co.wait is WaitUntil until)
                return until.predicate();
            if (co.wait is WaitWhile whilst)
                return !whilst.predicate();
            if (co.wait is Coroutine other)
                return other.done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == null)
                    co.done = true;
                if (co.done || co.lastFrame == frame || !Ready(co))
                    continue;
                co.lastFrame = frame;
                Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }
        #endregion

        #region Instantiate and Destroy
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c)
                    CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
                copy.transform.localPosition = position.Value;
            if (rotation.HasValue)
                copy.transform.localRotation = rotation.Value;
            roots.Add(copy);
            RefreshTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name, false);
            g.tag = source.tag;
            g.layer = source.layer;
            g.activeSelf = source.activeSelf;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                    Attach(g, d);
                    map[c] = d;
                }
            if (parent != null)
                g.transform.Link(parent);
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        // Copies what Unity serializes: a script's public fields, and a stand-in's own state.
        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || t.Assembly == typeof(Host).Assembly))
                        f.SetValue(copy, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped))
                return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Only arrays get their own copy. A List or other object held in a field stays shared
            // between the original and the copy, whereas Unity's Instantiate gives a serialized
            // List its own copy.
            return value;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj != null)
                destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                if (d.Value <= now + Epsilon)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject g)
            {
                Retire(g);
                g.transform.Link(null);
                roots.Remove(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Retire(c);
                c.owner.components.Remove(c);
            }
        }

        static void Retire(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                Retire(c);
            foreach (Transform child in g.transform.children.ToArray())
                Retire(child.gameObject);
            g.destroyed = true;
        }

        static void Retire(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                if (b.awoken)
                    Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }
        #endregion

        #region Contacts
        static bool Valid(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static int FindContact(Collider2D a, Collider2D b)
        {
            return contacts.FindIndex(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
        }

        // A collider switched off, hidden or destroyed has no contacts left.
        static void EndLostContacts()
        {
            contacts.RemoveAll(p => !Valid(p.Key) || !Valid(p.Value));
        }

        /// <summary>The two colliders begin a contact: Enter messages to both objects.</summary>
        public static bool Touch(Collider2D a, Collider2D b)
        {
            EndLostContacts();
            // Unlike Unity, neither object needs a Rigidbody2D for the contact or its messages.
            if (!Valid(a) || !Valid(b) || FindContact(a, b) >= 0)
                return false;
            contacts.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
            Tell(a, b, "Enter");
            return true;
        }

        /// <summary>The contact ends: Exit messages to both objects.</summary>
        public static bool Part(Collider2D a, Collider2D b)
        {
            int index = FindContact(a, b);
            if (index < 0)
                return false;
            contacts.RemoveAt(index);
            Tell(a, b, "Exit");
            return true;
        }

        static void Tell(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                SendAll(a.gameObject, "OnTrigger" + phase + "2D", b);
                SendAll(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                SendAll(a.gameObject, "OnCollision" + phase + "2D", new Collision2D(b));
                SendAll(b.gameObject, "OnCollision" + phase + "2D", new Collision2D(a));
            }
        }

        static void StayContacts()
        {
            EndLostContacts();
            foreach (KeyValuePair<Collider2D, Collider2D> p in contacts.ToArray())
                if (Valid(p.Key) && Valid(p.Value) && (p.Key.isTrigger || p.Value.isTrigger))
                {
                    SendAll(p.Key.gameObject, "OnTriggerStay2D", p.Value);
                    SendAll(p.Value.gameObject, "OnTriggerStay2D", p.Key);
                }
        }

        internal static bool IsTouching(Collider2D c)
        {
            EndLostContacts();
            return contacts.Exists(p => p.Key == c || p.Value == c);
        }
        #endregion
    }
}
