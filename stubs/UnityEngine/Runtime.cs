// Stand-in for the Unity engine's player loop (not Unity's code): the registry of live objects,
// message dispatch by name, activation, coroutines, Invoke, Instantiate, deferred Destroy, scene
// loading and the frame loop that the host drives through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<GameObject> pending = new List<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static List<string> errors = new List<string>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int buildDepth;
        internal static bool makingAssets;
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static int frame;
        internal static double time, realtime;
        internal static float scaledDelta, fixedAccumulator;
        internal static bool inFixedStep;

        internal static void Created(GameObject go)
        {
            if (makingAssets)
            {
                go.asset = true;
                return;
            }
            objects.Add(go);
            if (buildDepth > 0) pending.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset) return;
            if (c is Collider) colliders.Add((Collider)c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !pending.Contains(c.gameObject) && c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.onEnableSent)
            {
                mb.onEnableSent = true;
                Call(mb, "OnEnable");
            }
            if (!mb.started && !startQueue.Contains(mb)) startQueue.Add(mb);
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
            return list;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.asset || pending.Contains(go) || was == go.activeInHierarchy) return;
            if (!was)
            {
                foreach (GameObject g in Tree(go)) if (g.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(g)) Activate(mb);
            }
            else
            {
                foreach (GameObject g in Tree(go)) foreach (MonoBehaviour mb in Behaviours(g)) Disable(mb, true);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled) Activate(mb);
            else Disable(mb, false);
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) coroutines.RemoveAll(c => c.owner == mb);
            if (!mb.onEnableSent) return;
            mb.onEnableSent = false;
            Call(mb, "OnDisable");
        }

        /// <summary>Finds the method by name on the most derived type that declares it, private ones included.</summary>
        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Any yielded value other than the two waits, a nested coroutine or WaitForEndOfFrame
            // included, only resumes on the next frame, whereas Unity waits for the nested routine
            // to finish or for the end of the frame.
            object wait = c.routine.Current;
            c.resumeFrame = frame + 1;
            c.resumeTime = -1f;
            if (wait is WaitForSeconds)
            {
                c.realtime = false;
                c.resumeTime = (float)time + ((WaitForSeconds)wait).seconds;
            }
            else if (wait is WaitForSecondsRealtime)
            {
                c.realtime = true;
                c.resumeTime = (float)realtime + ((WaitForSecondsRealtime)wait).seconds;
            }
        }

        internal static T Instantiate<T>(T original, Transform parent, bool world, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component[]> pairs = new List<Component[]>();
            buildDepth++;
            GameObject copy = Clone(source, map, pairs);
            foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (world)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            buildDepth--;
            if (buildDepth == 0) ActivatePending();
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = go.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add(new[] { c, copy });
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Clone(child.gameObject, map, pairs);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>Copies what Unity serializes (public or [SerializeField] fields), pointing references inside the copied tree at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                    // UnityEvent fields are skipped, so a clone keeps whatever its new component
                    // was constructed with, while Unity's Instantiate copies their persistent
                    // listeners.
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : value;
            Array a = value as Array;
            // Non-array objects such as Lists and plain serializable classes come back as they
            // are, so the clone shares them with the original, where Unity gives the clone its own
            // serialized copy.
            if (a == null) return value;
            Array copy = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
            return copy;
        }

        internal static void ActivatePending()
        {
            List<GameObject> list = pending;
            pending = new List<GameObject>();
            foreach (GameObject go in list)
            {
                if (go.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(go)) Activate(mb);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                List<GameObject> tree = Tree(go);
                foreach (GameObject g in tree) foreach (MonoBehaviour mb in Behaviours(g)) Disable(mb, true);
                foreach (GameObject g in tree) foreach (MonoBehaviour mb in Behaviours(g)) if (mb.awoken) Call(mb, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component k in g.components) Forget(k);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb, true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Collider) colliders.Remove((Collider)c);
            startQueue.Remove(c as MonoBehaviour);
            coroutines.RemoveAll(k => k.owner == c);
            invokes.RemoveAll(k => k.owner == c);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray()) foreach (MonoBehaviour mb in Behaviours(go)) if (Runs(mb)) Call(mb, message);
        }

        static void RunStarts()
        {
            while (true)
            {
                MonoBehaviour next = startQueue.Find(mb => mb.enabled && mb.gameObject.activeInHierarchy);
                if (next == null) return;
                startQueue.Remove(next);
                next.started = true;
                Call(next, "Start");
            }
        }

        internal static void Frame(float seconds)
        {
            frame++;
            scaledDelta = seconds * Time.timeScale;
            time += scaledDelta;
            realtime += seconds;
            RunStarts();
            fixedAccumulator += scaledDelta;
            // No cap limits how many fixed steps one long frame runs, unlike Unity's
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Simulate();
                inFixedStep = false;
                RunStarts();
            }
            // No LateUpdate pass follows, unlike Unity's frame.
            Broadcast("Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > time + 1e-4 || !invokes.Remove(i)) continue;
                Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                double clock = c.realtime ? realtime : time;
                if (coroutines.Contains(c) && frame >= c.resumeFrame && (c.resumeTime < 0 || clock + 1e-4 >= c.resumeTime)) Step(c);
            }
            Input.EndFrame();
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.kept) DestroyNow(go);
            buildDepth++;
            scenes[name]();
            buildDepth--;
            activeScene = name;
            ActivatePending();
            SceneManager.RaiseSceneLoaded(name);
        }
    }
}
