// Stand-in for the Unity engine (not Unity): the host side of the engine. It keeps the live
// objects, runs the messages, frames, coroutines, invokes, destroys and scene loads in Unity's
// order, and records what the game logs. The host program (Player) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool building;
        internal static int frame;
        internal static float realtime;
        internal static string activeScene = string.Empty;

        /// <summary>Every line printed: logs, Android calls, URLs, sounds.</summary>
        public static readonly List<string> Output = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static Action<string> Print = Console.WriteLine;

        public static void Write(string line)
        {
            Output.Add(line);
            Print?.Invoke(line);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Clears every object and setting, for a fresh start of the game.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            Output.Clear(); Exceptions.Clear();
            pendingScene = null; frame = 0; realtime = 0;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            Input.Clear();
        }

        /// <summary>Builds the registered scene at once, as the first scene of a run.</summary>
        public static void LoadSceneNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject go in roots.Where(g => !g.persistent).ToList()) DestroyNow(go);
            activeScene = name;
            List<GameObject> before = roots.ToList();
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject go in roots.Except(before).ToList()) if (go.activeInHierarchy) Activate(go);
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pendingScene = name;
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset to instantiate from.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            RemoveRoot(go);
            go.isPrefab = true;
            return go;
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in roots.ToList())
                foreach (GameObject go in ActiveTree(root)) yield return go;
        }

        static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in ActiveTree(child.gameObject)) yield return g;
        }

        internal static GameObject[] SceneRoots() => roots.Where(g => !g.persistent).ToArray();
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        internal static void ComponentAdded(Component c)
        {
            if (building || !(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        static void Activate(GameObject go)
        {
            foreach (GameObject g in ActiveTree(go).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (g.activeInHierarchy && !mb.destroyed) Awake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building || go.isPrefab) return;
            if (nowActive) Activate(go);
            else DeactivateTree(go);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                StopCoroutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Runs a message by name, with one argument or none; false when there is no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo method = arg == null ? null : FindMethod(mb.GetType(), name, 1);
            object[] args = new[] { arg };
            if (method == null) { method = FindMethod(mb.GetType(), name, 0); args = null; }
            if (method == null && arg == null) { method = FindMethod(mb.GetType(), name, 1); args = new object[] { null }; }
            if (method == null) return false;
            try
            {
                object result = method.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        /// <summary>Runs a listener or a host call as Unity does: an exception is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Write("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = current;
                co.resumeFrame = frame + 1;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                if (current is WaitForSecondsRealtime r) co.resumeAt = realtime + r.seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return realtime >= co.resumeAt - 1e-5f;
                case WaitForEndOfFrame _: return false;
                case Coroutine other: return other.done;
                default: return frame >= co.resumeFrame;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && (name == null || c.methodName == name)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        /// <summary>Runs one frame of dt seconds: Start, Update, invokes, coroutines, end of frame, destroys, scene load.</summary>
        public static void Frame(float dt)
        {
            frame++;
            realtime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            // Only Start and Update are sent each frame. Unity's FixedUpdate and LateUpdate
            // messages are never called here.
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && IsLive(mb)) { mb.started = true; Call(mb, "Start", null); }
            foreach (MonoBehaviour mb in live)
                if (mb.started && IsLive(mb)) Call(mb, "Update", null);

            foreach (var due in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed) Call(due.owner, due.method, null);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && !(co.waitingFor is WaitForEndOfFrame) && Ready(co)) Step(co);
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.waitingFor is WaitForEndOfFrame) Step(co);

            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        static bool IsLive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> LiveBehaviours() =>
            ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();

        internal static void DestroyLater(Object obj) { if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                // Neither this branch nor the GameObject path below sends OnDestroy, which Unity
                // calls on each MonoBehaviour as it is destroyed.
                if (c is MonoBehaviour mb) { if (mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null); StopCoroutines(mb, null); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            // A Transform passed here destroys its whole GameObject, whereas Unity refuses to
            // destroy a Transform component and logs an error.
            GameObject go = obj as GameObject ?? ((Transform)obj).gameObject;
            if (go.activeInHierarchy) DeactivateTree(go);
            MarkDestroyed(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            }
            go.destroyed = true;
            invokes.RemoveAll(i => i.owner.gameObject == (object)go);
        }

        internal static Object Instantiate(Object original, Vector3? position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try { copy = Copy(source, map); }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Repoint(c, map);
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (copy.activeInHierarchy && !building) Activate(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.active = source.active; go.tag = source.tag; go.layer = source.layer;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition; t.localScale = source.transform.localScale; t.localRotation = source.transform.localRotation;
            if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = go; map[source.transform] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, including private and unserialized ones.
                // Unity's Instantiate copies only serialized fields and leaves the others at their
                // defaults.
                Component clone = (Component)c.ShallowCopy();
                clone.gameObject = go;
                if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                RemoveRoot(childCopy);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>
        /// Only fields holding an Object or an Object array are remapped into the copy. A
        /// UnityEvent gets a fresh empty instance, losing listeners Unity would copy from
        /// serialization. A List field stays the same instance shared with the source, while Unity
        /// gives the copy its own remapped list.
        /// </summary>
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(value.GetType()));
                    else if (value is Object[] array)
                    {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                            copy.SetValue(array[i] is Object e && map.TryGetValue(e, out Object m) ? m : array[i], i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
