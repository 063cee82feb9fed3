// Stand-in for the Unity engine's player loop: the host side that loads a scene built in code,
// runs its steps and delivers touches' results and contacts. Messages are found by name on each
// script, private ones too, the most derived declaration first.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        // Time.time sums float steps, so a moment due is taken as reached this close to it.
        internal const float Tolerance = 0.0001f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        private static bool loaded;

        /// <summary>
        /// Gives every active object of the scene built so far Awake and OnEnable, in creation order.
        /// </summary>
        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    Wake(go);
                }
            }
        }

        /// <summary>
        /// Takes every object out of the scene at once and sets time and input back.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in Objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Objects.Clear();
            toDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            loaded = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Lift();
            Input.Advance();
        }

        /// <summary>
        /// One physics step of 0.02 s scaled by timeScale, then Update, coroutines, invokes and
        /// animation events; destroyed objects leave at its end.
        /// </summary>
        public static void Step()
        {
            StartNew();
            Time.deltaTime = FixedStep * Time.timeScale;
            if (Time.timeScale > 0)
            {
                Time.time += Time.deltaTime;
                // FixedUpdate and physics run exactly once per step; Unity may run them zero or
                // several times per frame.
                SendToStarted("FixedUpdate");
                foreach (GameObject go in Objects.ToArray())
                {
                    Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                    if (body != null && go.activeInHierarchy)
                    {
                        body.Integrate(Time.deltaTime);
                    }
                }
            }
            SendToStarted("Update");
            // Each coroutine resumes once every step, whatever it yielded. A WaitForSeconds here
            // waits a single step, unlike in Unity.
            foreach (var co in coroutines.ToArray())
            {
                if (!Running(co.owner) || !co.routine.MoveNext())
                {
                    coroutines.Remove(co);
                }
            }
            foreach (var call in invokes.ToArray())
            {
                if (Time.time >= call.time - Tolerance)
                {
                    invokes.Remove(call);
                    if (!call.owner.destroyed)
                    {
                        Send(call.owner, call.method);
                    }
                }
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    go.GetComponent<Animator>()?.SendEvents();
                }
            }
            Input.Advance();
            Flush();
        }

        private static void StartNew()
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.started && Running(mb))
                {
                    Send(mb, message);
                }
            }
        }

        /// <summary>
        /// Delivers a contact as the physics engine reports it in the next step: trigger messages to both when either
        /// collider is a trigger, else a collision's enter then exit. False when one has no collider.
        /// </summary>
        public static bool Contact(GameObject a, GameObject b)
        {
            Collider2D colliderA = EnabledCollider(a);
            Collider2D colliderB = EnabledCollider(b);
            if (colliderA == null || colliderB == null)
            {
                return false;
            }
            // Physics reports contacts only for objects that have started
            StartNew();
            if (colliderA.isTrigger || colliderB.isTrigger)
            {
                a.SendMessage("OnTriggerEnter2D", colliderB);
                b.SendMessage("OnTriggerEnter2D", colliderA);
            }
            else
            {
                // A solid contact gives enter and then exit at once, never OnCollisionStay2D;
                // Unity reports contacts during its physics step.
                a.SendMessage("OnCollisionEnter2D", new Collision2D(colliderB));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(colliderA));
                a.SendMessage("OnCollisionExit2D", new Collision2D(colliderB));
                b.SendMessage("OnCollisionExit2D", new Collision2D(colliderA));
            }
            Flush();
            return true;
        }

        private static Collider2D EnabledCollider(GameObject go)
        {
            foreach (Collider2D c in go.GetComponents<Collider2D>())
            {
                if (c.enabled)
                {
                    return c;
                }
            }
            return null;
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (loaded && c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        internal static void Activated(GameObject root)
        {
            if (!loaded)
            {
                return;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy && IsUnder(go, root))
                {
                    Wake(go);
                }
            }
        }

        internal static void Deactivated(GameObject root)
        {
            coroutines.RemoveAll(co => IsUnder(co.owner.gameObject, root));
        }

        private static bool IsUnder(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject == root)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
        }

        private static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.enabled)
                {
                    Send(mb, "OnEnable");
                }
            }
            else if (c is Animator animator)
            {
                animator.Restart();
            }
        }

        private static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in Objects)
            {
                scripts.AddRange(go.GetComponents<MonoBehaviour>());
            }
            return scripts;
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Send(MonoBehaviour mb, string name, object value = null)
        {
            MethodInfo method = Method(mb.GetType(), name);
            if (method == null)
            {
                return;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                object result = method.Invoke(mb, args);
                if (result is IEnumerator routine && routine.MoveNext())
                {
                    coroutines.Add((mb, routine));
                }
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception leaves Send and ends the rest of the current Step or
                // Contact. Unity logs such an exception and goes on with the next script.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static MethodInfo Method(System.Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = System.Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, time));
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            Send(owner, method);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(co => co.owner == owner);
        }

        internal static void Destroy(Object obj)
        {
            // Only GameObjects are queued for destruction; Destroy on a component does nothing
            // here, while Unity removes the component.
            if (obj is GameObject go)
            {
                toDestroy.Add(go);
            }
        }

        private static void Flush()
        {
            foreach (GameObject go in toDestroy)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject gone in Objects.FindAll(o => IsUnder(o, go)))
                {
                    gone.destroyed = true;
                    gone.components.ForEach(c => c.destroyed = true);
                    Objects.Remove(gone);
                }
            }
            toDestroy.Clear();
        }

        /// <summary>
        /// Copies the original's whole tree; references inside the tree point at the copies.
        /// </summary>
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            foreach (Object c in new List<Object>(copies.Values))
            {
                if (c is Component component)
                {
                    Remap(component, copies);
                }
            }
            copy.transform.position = position;
            if (copy.activeInHierarchy)
            {
                Activated(copy);
            }
            return (T)copies[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static void Remap(Component c, Dictionary<Object, Object> copies)
        {
            for (System.Type t = c.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object value && copies.TryGetValue(value, out Object copy))
                    {
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
