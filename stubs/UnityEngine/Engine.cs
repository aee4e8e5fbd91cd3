// Stand-in for the Unity engine: the player loop. Awake/OnEnable/Start/Update order, messages found
// by name, Invoke, coroutines, end-of-frame destroys, Instantiate and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop. Frame advances time and then, in order: calls Start once on
    /// each enabled behaviour that has not started, repeating until none is left so that behaviours
    /// added during Start also start that frame; Update; animator ticks; due invokes in time order;
    /// coroutines whose WWW is done; and OnGUI. It then empties the destroy queue and finally loads
    /// any requested scene. Messages are looked up by reflection, by name and argument count, and
    /// cached per type. Components added while a scene, prefab or clone is built get Awake and
    /// OnEnable only when the outermost build ends. Prefab objects are templates: they never wake
    /// and never join the behaviour list.
    /// </summary>
    internal class PendingInvoke
    {
        public MonoBehaviour target;
        public string method;
        public float time;
        public float repeatRate;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Stack<bool> scopes = new Stack<bool>();
        static List<Component> pendingAwake = new List<Component>();
        static string pendingScene;

        internal static bool InTemplateScope { get { return scopes.Count > 0 && scopes.Peek(); } }

        #region Messages
        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static bool HasMethod(Object target, string name, int argCount = 0)
        {
            return FindMethod(target.GetType(), name, argCount) != null;
        }

        /// <summary>Calls the method by name at any visibility; an exception is logged, as the engine does.</summary>
        internal static void Send(Object target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.isActiveAndEnabled && !b.destroyed) Send(b, name, args);
            }
        }

        internal static void SendToAll(string name, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && b.isActiveAndEnabled && !b.destroyed) Send(b, name, args);
            }
        }
        #endregion

        #region Lifecycle
        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b && !component.gameObject.isTemplate) behaviours.Add(b);
            if (component.gameObject.isTemplate) return;
            if (scopes.Count > 0) pendingAwake.Add(component);
            else if (component.gameObject.activeInHierarchy) Wake(component);
        }

        static void Wake(Component component)
        {
            if (!(component is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour) Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.enableCalled && !b.destroyed) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            if (b is MonoBehaviour) Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is MonoBehaviour) Send(b, "OnDisable");
        }

        static List<Component> Tree(GameObject go, bool activeOnly)
        {
            var list = new List<Component>();
            foreach (Component c in go.components.ToArray()) list.Add(c);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!activeOnly || child.gameObject.activeSelf) list.AddRange(Tree(child.gameObject, activeOnly));
            }
            return list;
        }

        /// <summary>The object became active in the hierarchy: Awake and OnEnable down its active tree.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.isTemplate || scopes.Count > 0) return;
            foreach (Component c in Tree(go, true))
            {
                if (c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in Tree(go, false))
            {
                if (c is Behaviour b && !c.gameObject.activeInHierarchy) Disable(b);
            }
        }

        static void Scope(bool template, Action build)
        {
            List<Component> outer = pendingAwake;
            if (scopes.Count == 0) pendingAwake = new List<Component>();
            scopes.Push(template);
            try
            {
                build();
            }
            finally
            {
                scopes.Pop();
            }
            if (scopes.Count > 0) return;
            List<Component> awake = pendingAwake;
            pendingAwake = outer;
            foreach (Component c in awake)
            {
                if (c.gameObject.activeInHierarchy) Wake(c);
            }
        }
        #endregion

        #region Destroy
        internal static void QueueDestroy(Object obj)
        {
            if (obj == null) return;
            // A prefab template is skipped here without any message, whereas Unity refuses to
            // destroy an asset and logs an error.
            if (obj is GameObject go && go.isTemplate) return;
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<Component> tree = Tree(go, false);
                foreach (Component c in tree)
                {
                    if (c is Behaviour b && b.enableCalled) Disable(b);
                }
                foreach (Component c in tree)
                {
                    if (c is MonoBehaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
                }
                foreach (Component c in tree) Forget(c);
                go.transform.SetParentSilently(null);
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b)
                {
                    if (b.enableCalled) Disable(b);
                    if (b is MonoBehaviour && b.awoken) Send(b, "OnDestroy");
                }
                Forget(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Transform)
            {
                c.gameObject.destroyed = true;
                liveObjects.Remove(c.gameObject);
            }
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                invokes.RemoveAll(i => i.target == b);
                coroutines.RemoveAll(co => co.owner == b);
            }
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original is Component component ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Scope(InTemplateScope, () =>
            {
                var pairs = new List<KeyValuePair<Component, Component>>();
                copy = CloneTree(source, map, pairs);
                copy.name = source.name + "(Clone)";
                foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
                if (parent != null) copy.transform.SetParentSilently(parent);
            });
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, go.transform));
            map[source.transform] = go.transform;
            CopyField(typeof(GameObject).GetField("m_Active", BindingFlags.Instance | BindingFlags.NonPublic), source, go, map);
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = go.AddComponent(source.components[i].GetType());
                map[source.components[i]] = c;
                pairs.Add(new KeyValuePair<Component, Component>(source.components[i], c));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParentSilently(go.transform);
            }
            return go;
        }

        static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
                    CopyField(f, source, target, map);
                }
            }
        }

        static void CopyField(FieldInfo f, object source, object target, Dictionary<Object, Object> map)
        {
            f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is UnityEventBase unityEvent)
            {
                var copy = (UnityEventBase)Activator.CreateInstance(value.GetType());
                foreach (PersistentCall call in unityEvent.persistentCalls)
                {
                    copy.persistentCalls.Add(new PersistentCall { target = (Object)Remap(call.target, map), method = call.method, args = call.args });
                }
                return copy;
            }
            // Any other value, such as an int[], a List<int> or an instance of a serializable
            // class, is assigned as the same reference, so the clone and the original share it;
            // Unity's Instantiate gives the clone its own copy of serialized data like this.
            return value;
        }
        #endregion

        #region Prefabs and scenes
        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            Scope(true, () => prefab = build());
            prefabs[path] = prefab;
            return prefab;
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            // This check runs only after every root object has been destroyed, so an unknown name
            // leaves an empty world; Unity checks the name first, logs the error and keeps the
            // current scene.
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            Scope(false, build);
        }

        internal static void Reset()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            liveObjects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            errors.Clear();
            prefabs.Clear();
            pendingScene = null;
            Time.Reset();
            PlayerPrefs.Reload();
            Input.EndFrame();
            GUI.labels.Clear();
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { target = target, method = method, time = Time.time + time, repeatRate = repeatRate });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            object wait = co.waitFor;
            if (wait is WWW www) return www.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    errors.Add(e);
                    Console.Error.WriteLine(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                return;
            }
            co.done = true;
        }
        #endregion

        internal static void Frame(float seconds)
        {
            Time.BeginFrame(seconds);

            // Start, once, before the first Update.
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.enableCalled || !b.isActiveAndEnabled || b.destroyed) continue;
                    b.started = true;
                    any = true;
                    Send(b, "Start");
                }
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");
            }

            foreach (GameObject go in liveObjects.ToArray())
            {
                foreach (Animator animator in go.GetComponents<Animator>())
                {
                    if (animator.isActiveAndEnabled && !animator.destroyed) animator.Tick(Time.deltaTime);
                }
            }

            invokes.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (invoke.time > Time.time || !invokes.Contains(invoke)) continue;
                if (invoke.repeatRate > 0f) invoke.time += invoke.repeatRate;
                else invokes.Remove(invoke);
                if (!invoke.target.destroyed) Send(invoke.target, invoke.method);
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !Ready(co)) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);

            GUI.labels.Clear();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "OnGUI");
            }

            Input.EndFrame();

            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queue) DestroyNow(obj);
            }

            if (pendingScene != null) LoadSceneNow(pendingScene);
        }
    }
}
