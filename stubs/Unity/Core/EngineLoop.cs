// Stand-in for the Unity engine: the player loop. It keeps the scene-object registry, calls the
// message methods (Awake, OnEnable, Start, Update, ...) by reflection, steps coroutines, loads
// scenes through the builders the host registers, and sends the 2D contact messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameSeconds = 1f / 60f;

        internal enum WaitKind
        {
            NextFrame,
            ScaledTime,
            RealTime,
            EndOfFrame,
            Routine,
            Web,
            Operation
        }

        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        private static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        private static HashSet<long> touching = new HashSet<long>();
        private static string pendingScene;
        private static string activeScene = string.Empty;
        private static bool building;
        private static bool atEndOfFrame;

        // The scene that the last load built.
        public static string ActiveScene
        {
            get { return activeScene; }
        }

        // The host registers one builder a scene; LoadSceneAsync(name) runs it at the next frame.
        public static void RegisterScene(string sceneName, Action builder)
        {
            sceneBuilders[sceneName] = builder;
        }

        // Marks an object as a template (a prefab asset): it gets no messages, is not found,
        // takes no part in contacts, and its clones are ordinary scene objects.
        public static void MarkPrefab(GameObject template)
        {
            template.isPrefab = true;
        }

        // Every object that is not destroyed, in creation order (inactive ones and templates too).
        public static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.isDestroyed)
                {
                    yield return go;
                }
            }
        }

        // One frame: time, pending scene load, pointer-down handlers, Start, Update, coroutines,
        // 2D contacts, end-of-frame coroutines.
        public static void Step()
        {
            // Each step counts as exactly 1/60 s of game time, whatever the wall-clock time. Unity
            // uses the measured frame time. Step itself sends no FixedUpdate or LateUpdate, which
            // Unity calls around Update.
            Time.Advance(FrameSeconds);
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
            if (Input.PointerWentDown)
            {
                SendPointerDown();
            }
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (!b.started && b.live && !b.isDestroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.started && b.live && !b.isDestroyed)
                {
                    Send(b, "Update");
                }
            }
            WWW.WaitForPending(TimeSpan.FromSeconds(10));
            StepCoroutines(false);
            // Contacts are checked once per frame, after Update and the coroutines. Unity checks
            // them in its fixed physics step before Update. Only Enter messages are ever sent: no
            // OnTriggerStay2D, OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D.
            StepContacts();
            StepCoroutines(true);
            Input.EndFrame();
        }

        // Sends OnApplicationPause(paused) to every behaviour on an active object.
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.awakened && !b.isDestroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnApplicationPause", paused);
                }
            }
        }

        // While the app is paused no frames run, but the real-time clock goes on.
        public static void AdvanceRealtime(float seconds)
        {
            Time.realtimeD += seconds;
        }

        internal static AsyncOperation QueueScene(string sceneName)
        {
            pendingScene = sceneName;
            AsyncOperation operation = new AsyncOperation();
            pendingOperations.Add(operation);
            return operation;
        }

        private static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            Action builder;
            if (!sceneBuilders.TryGetValue(sceneName, out builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                pendingOperations.ForEach(operation => operation.done = true);
                pendingOperations.Clear();
                return;
            }
            List<GameObject> doomed = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.isDestroyed && !IsKept(go))
                {
                    doomed.Add(go);
                }
            }
            DestroyObjects(doomed);
            activeScene = sceneName;
            building = true;
            try
            {
                builder();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                building = false;
            }
            List<MonoBehaviour> fresh = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts)
            {
                if (!b.awakened)
                {
                    fresh.Add(b);
                }
            }
            Wake(fresh);
            foreach (AsyncOperation operation in pendingOperations)
            {
                operation.done = true;
            }
            pendingOperations.Clear();
        }

        private static bool IsKept(GameObject go)
        {
            Transform t = go.transform;
            while ((object)t != null)
            {
                if (t.owner.keepOnLoad)
                {
                    return true;
                }
                t = t.parentTransform;
            }
            return false;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if ((object)go != null)
            {
                go.transform.root.owner.keepOnLoad = true;
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component component = CreateComponent(go, type);
            MonoBehaviour b = component as MonoBehaviour;
            if ((object)b != null)
            {
                Wake(new List<MonoBehaviour> { b });
            }
            return component;
        }

        private static Component CreateComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = go;
            go.components.Add(component);
            MonoBehaviour b = component as MonoBehaviour;
            if ((object)b != null)
            {
                scripts.Add(b);
            }
            return component;
        }

        // Awake for every not yet awakened behaviour on an active object, then OnEnable.
        private static void Wake(List<MonoBehaviour> list)
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour b in list)
            {
                if (!b.awakened && !b.isDestroyed && b.gameObject.activeInHierarchy)
                {
                    b.awakened = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                Refresh(b);
            }
        }

        // Calls OnEnable or OnDisable when the behaviour's enabled-and-active state changed.
        internal static void Refresh(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if ((object)b == null || building)
            {
                return;
            }
            bool shouldLive = b.awakened && !b.isDestroyed && b.enabledFlag && b.gameObject.activeInHierarchy;
            if (shouldLive && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!shouldLive && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value || go.isDestroyed)
            {
                return;
            }
            bool before = go.activeInHierarchy;
            go.activeSelfFlag = value;
            ActiveStateChanged(go, before);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            ActiveStateChanged(go, wasActive);
        }

        private static void ActiveStateChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (building || before == after)
            {
                return;
            }
            List<MonoBehaviour> list = ScriptsInSubtree(go);
            if (after)
            {
                Wake(list);
                return;
            }
            foreach (MonoBehaviour b in list)
            {
                Refresh(b);
            }
            foreach (MonoBehaviour b in list)
            {
                if (!b.gameObject.activeInHierarchy)
                {
                    StopAllCoroutines(b);
                }
            }
        }

        private static List<MonoBehaviour> ScriptsInSubtree(GameObject root)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            CollectScripts(root, list);
            return list;
        }

        private static void CollectScripts(GameObject go, List<MonoBehaviour> list)
        {
            if (go.isDestroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && !b.isDestroyed)
                {
                    list.Add(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                CollectScripts(child.owner, list);
            }
        }

        private static void CollectSubtree(GameObject go, List<GameObject> list)
        {
            if (go.isDestroyed || list.Contains(go))
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                CollectSubtree(child.owner, list);
            }
        }

        // Destroys at once: OnDisable, then OnDestroy, and the object is gone from every find.
        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            // Unity's Destroy waits until the end of the current frame. Here the object,
            // everything under it and all their components get their OnDisable and OnDestroy, are
            // flagged and are dropped from the registry before this call returns.
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                List<GameObject> list = new List<GameObject>();
                CollectSubtree(go, list);
                if ((object)go.transform.parentTransform != null)
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                }
                DestroyObjects(list);
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour b = component as MonoBehaviour;
                if ((object)b != null)
                {
                    if (b.live)
                    {
                        b.live = false;
                        Send(b, "OnDisable");
                    }
                    StopAllCoroutines(b);
                    if (b.awakened)
                    {
                        Send(b, "OnDestroy");
                    }
                    scripts.Remove(b);
                }
                component.isDestroyed = true;
                component.owner.components.Remove(component);
                return;
            }
            obj.isDestroyed = true;
        }

        private static void DestroyObjects(List<GameObject> list)
        {
            List<MonoBehaviour> doomed = new List<MonoBehaviour>();
            foreach (GameObject go in list)
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if ((object)b != null && !b.isDestroyed)
                    {
                        doomed.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in doomed)
            {
                if (b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                StopAllCoroutines(b);
            }
            foreach (MonoBehaviour b in doomed)
            {
                if (b.awakened && !b.isDestroyed)
                {
                    Send(b, "OnDestroy");
                }
            }
            foreach (GameObject go in list)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components)
                {
                    c.isDestroyed = true;
                }
            }
            objects.RemoveAll(o => o.isDestroyed);
            scripts.RemoveAll(b => b.isDestroyed);
        }

        // Scene objects and their components of the type: the active ones, or with includeInactive
        // the inactive ones too; never a template or what is under one.
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.isDestroyed || (includeInactive ? UnderPrefab(go) : !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.isDestroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        private static bool UnderPrefab(GameObject go)
        {
            for (Transform t = go.transform; (object)t != null; t = t.parent)
            {
                if (t.gameObject.isPrefab)
                {
                    return true;
                }
            }
            return false;
        }

        // ---- Messages ----

        private static MethodInfo FindMessage(Type type, string methodName, int argumentCount)
        {
            string key = type.AssemblyQualifiedName + "|" + methodName + "|" + argumentCount;
            MethodInfo found;
            if (messageCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == argumentCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            messageCache[key] = found;
            return found;
        }

        // Calls a message method by name; exceptions are logged as Unity logs them.
        internal static void Send(MonoBehaviour b, string methodName, params object[] args)
        {
            MethodInfo method = FindMessage(b.GetType(), methodName, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                // A message method declared as IEnumerator only returns its iterator here, and
                // that iterator is dropped, so its body never runs. Unity runs such a Start or
                // contact message as a coroutine.
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void SendToObject(GameObject go, string methodName, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && b.awakened && !b.isDestroyed)
                {
                    Send(b, methodName, argument);
                }
            }
        }

        // The host's EventSystem: a pointer press goes to every active IPointerDownHandler.
        private static void SendPointerDown()
        {
            PointerEventData data = new PointerEventData();
            data.position = Input.mousePosition;
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                IPointerDownHandler handler = b as IPointerDownHandler;
                // Unity's EventSystem raycasts and sends a press only to the handler under the
                // pointer. Here the position is set but never tested, so one press reaches every
                // live handler, in the order the scripts were created.
                if (handler != null && b.live && !b.isDestroyed)
                {
                    try
                    {
                        handler.OnPointerDown(data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine called with a null routine.");
                return null;
            }
            if (owner.isDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.finished = true;
                }
            }
        }

        private static void Advance(Coroutine c)
        {
            object current;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.finished = true;
                    return;
                }
                current = c.routine.Current;
            }
            catch (Exception e)
            {
                c.finished = true;
                Debug.LogException(e);
                return;
            }
            if (c.finished)
            {
                return;
            }
            c.yieldFrame = Time.frameCount;
            c.yieldedAtEndOfFrame = atEndOfFrame;
            c.waitFor = current;
            c.waitKind = WaitKind.NextFrame;
            if (current is WaitForSeconds)
            {
                c.waitKind = WaitKind.ScaledTime;
                c.waitUntil = Time.timeD + ((WaitForSeconds)current).seconds;
            }
            else if (current is WaitForSecondsRealtime)
            {
                c.waitKind = WaitKind.RealTime;
                c.waitUntil = Time.realtimeD + ((WaitForSecondsRealtime)current).waitTime;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.waitKind = WaitKind.EndOfFrame;
            }
            else if (current is Coroutine)
            {
                c.waitKind = WaitKind.Routine;
            }
            else if (current is WWW)
            {
                c.waitKind = WaitKind.Web;
            }
            else if (current is AsyncOperation)
            {
                c.waitKind = WaitKind.Operation;
            }
            else if (current is IEnumerator)
            {
                Coroutine child = StartCoroutine(c.owner, (IEnumerator)current);
                c.waitFor = child;
                c.waitKind = (object)child == null ? WaitKind.NextFrame : WaitKind.Routine;
            }
        }

        private static bool IsReady(Coroutine c)
        {
            bool laterFrame = Time.frameCount > c.yieldFrame;
            const double epsilon = 1e-6;
            switch (c.waitKind)
            {
                case WaitKind.ScaledTime:
                    return laterFrame && Time.timeD + epsilon >= c.waitUntil;
                case WaitKind.RealTime:
                    return laterFrame && Time.realtimeD + epsilon >= c.waitUntil;
                case WaitKind.Routine:
                    return ((Coroutine)c.waitFor).finished;
                case WaitKind.Web:
                    return laterFrame && ((WWW)c.waitFor).isDone;
                case WaitKind.Operation:
                    return laterFrame && ((AsyncOperation)c.waitFor).isDone;
                case WaitKind.EndOfFrame:
                    return false;
                default:
                    return laterFrame;
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            atEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.finished)
                    {
                        continue;
                    }
                    if (c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy)
                    {
                        c.finished = true;
                        continue;
                    }
                    bool ready;
                    if (endOfFrame)
                    {
                        ready = c.waitKind == WaitKind.EndOfFrame
                            && (Time.frameCount > c.yieldFrame || !c.yieldedAtEndOfFrame);
                    }
                    else
                    {
                        ready = IsReady(c);
                    }
                    if (ready)
                    {
                        Advance(c);
                    }
                }
            }
            finally
            {
                atEndOfFrame = false;
            }
            coroutines.RemoveAll(c => c.finished);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject;
            if ((object)sourceRoot == null && original is Component)
            {
                sourceRoot = ((Component)original).gameObject;
            }
            if ((object)sourceRoot == null)
            {
                Object copyOfAsset = original.ShallowCopy();
                copyOfAsset.name = original.name + "(Clone)";
                return copyOfAsset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component source = pair.Key as Component;
                if ((object)source != null && !(source is Transform))
                {
                    CopyFields(source, (Component)pair.Value, map);
                }
            }
            Transform t = root.transform;
            if ((object)parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            else
            {
                t.position = sourceRoot.transform.position;
                t.rotation = sourceRoot.transform.rotation;
            }
            if (hasPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            if (root.activeInHierarchy)
            {
                Wake(ScriptsInSubtree(root));
            }
            if (original is GameObject)
            {
                return root;
            }
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.isDestroyed)
                {
                    continue;
                }
                Component made = CreateComponent(copy, c.GetType());
                Behaviour sourceBehaviour = c as Behaviour;
                if ((object)sourceBehaviour != null)
                {
                    ((Behaviour)made).enabledFlag = sourceBehaviour.enabledFlag;
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                if (child.owner.isDestroyed)
                {
                    continue;
                }
                GameObject childCopy = CopyTree(child.owner, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        private static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field below the engine base types is copied, private and
                    // non-serialized ones included. A plain class or Dictionary value is shared
                    // with the original rather than copied. Unity's Instantiate copies only
                    // serialized fields, and each serializable class value gets its own copy.
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        // ---- 2D contacts ----

        private static void StepContacts()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in objects)
            {
                if (go.isDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Collider2D col = c as Collider2D;
                    if ((object)col != null && col.enabledFlag && !col.isDestroyed)
                    {
                        colliders.Add(col);
                    }
                }
            }
            int n = colliders.Count;
            Vector2[] min = new Vector2[n];
            Vector2[] max = new Vector2[n];
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
            {
                colliders[i].GetWorldBox(out min[i], out max[i]);
                bodies[i] = colliders[i].attachedRigidbody;
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> began = new List<Collider2D[]>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (ReferenceEquals(colliders[i].gameObject, colliders[j].gameObject))
                    {
                        continue;
                    }
                    // As in Unity, a contact needs a Rigidbody2D on at least one side.
                    if ((object)bodies[i] == null && (object)bodies[j] == null)
                    {
                        continue;
                    }
                    if (ReferenceEquals(bodies[i], bodies[j]))
                    {
                        continue;
                    }
                    // Only the two axis-aligned world boxes are compared, with strict
                    // inequalities, so boxes that merely share an edge never touch. Unity tests
                    // the colliders' real shapes.
                    bool overlap = min[i].x < max[j].x && min[j].x < max[i].x
                        && min[i].y < max[j].y && min[j].y < max[i].y;
                    if (!overlap)
                    {
                        continue;
                    }
                    int a = colliders[i].GetInstanceID();
                    int b = colliders[j].GetInstanceID();
                    long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        began.Add(new Collider2D[] { colliders[i], colliders[j] });
                    }
                }
            }
            touching = now;
            foreach (Collider2D[] pair in began)
            {
                SendContact(pair[0], pair[1]);
                SendContact(pair[1], pair[0]);
            }
        }

        private static void SendContact(Collider2D self, Collider2D other)
        {
            if (self.isDestroyed || other.isDestroyed)
            {
                return;
            }
            // Whether a body is kinematic is never looked at, so a kinematic-kinematic or
            // kinematic-static pair gets OnCollisionEnter2D here. Unity sends that for such pairs
            // only when full kinematic contacts are turned on.
            bool trigger = self.isTrigger || other.isTrigger;
            object argument = trigger ? (object)other : new Collision2D(other);
            string methodName = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            SendToObject(self.gameObject, methodName, argument);
            Rigidbody2D body = self.attachedRigidbody;
            if ((object)body != null && !ReferenceEquals(body.gameObject, self.gameObject))
            {
                SendToObject(body.gameObject, methodName, argument);
            }
        }
    }
}
