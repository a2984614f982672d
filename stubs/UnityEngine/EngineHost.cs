// Stand-in for the host program: the one world of the engine stand-in. The example and the tests use
// its public members to run frames and to set what a device would report; the rest is the engine's
// own bookkeeping (messages by name, coroutines, Invoke, end-of-frame destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<float, Object>> pendingDestroys = new List<KeyValuePair<float, Object>>();
        private static readonly List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();
        private static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        private static readonly List<string> logs = new List<string>();
        internal static readonly List<string> guiLabels = new List<string>();

        static EngineHost()
        {
            // As in the engine, an exception left on a background thread is logged, not fatal.
            System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e =>
            {
                Debug.LogException(e);
                return true;
            });
            Reset();
        }

        internal static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        // ---- the host's part ------------------------------------------------------------------

        /// <summary>Clears the world to an empty scene and the device to its defaults.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            guiLabels.Clear();
            Time.Reset();
            Input.Reset();
            Screen.SetResolution(1920, 1080, true);
            var cwd = Directory.GetCurrentDirectory();
            PersistentDataPath = Path.Combine(cwd, "persistent");
            StreamingAssetsPath = Path.Combine(cwd, "StreamingAssets");
            Version = "1.0.0";
            InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            LayerMask.Reset();
            lock (logs)
            {
                logs.Clear();
            }
        }

        public static string PersistentDataPath { get; set; }
        public static string StreamingAssetsPath { get; set; }
        public static string Version { get; set; }
        public static NetworkReachability InternetReachability { get; set; }

        public static Vector3 Acceleration { get { return Input.accelerationValue; } set { Input.accelerationValue = value; } }

        public static void SetMouseButton(int button, bool down)
        {
            Input.buttons[button] = down;
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetLayerName(int layer, string layerName)
        {
            LayerMask.names[layerName] = layer;
        }

        /// <summary>Everything logged since the last Reset, oldest first.</summary>
        public static IReadOnlyList<string> Logs
        {
            get { lock (logs) return logs.ToArray(); }
        }

        /// <summary>The texts GUI.Label drew in the last frame.</summary>
        public static IReadOnlyList<string> GuiLabels { get { return guiLabels.ToArray(); } }

        public static void SendApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void SendApplicationFocus(bool focused)
        {
            Broadcast("OnApplicationFocus", focused);
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (var i = 0; i < count; i++)
            {
                RunFrame(deltaTime);
            }
        }

        /// <summary>One frame as the engine runs it.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (var b in Running())
            {
                if (!b.startCalled)
                {
                    b.startCalled = true;
                    SendMessage(b, "Start");
                }
            }
            // FixedUpdate is sent exactly once per frame here, whatever deltaTime is, while the
            // engine runs it on its own fixed time step, zero or more times per frame.
            RunPhase("FixedUpdate");
            RunPhase("Update");
            RunCoroutines();
            RunInvokes();
            RunPhase("LateUpdate");
            guiLabels.Clear();
            // OnGUI is sent once per frame here, while the engine may call it several times in a
            // frame, once for each GUI event.
            RunPhase("OnGUI");
            Input.EndFrame();
            RunDestroys();
        }

        internal static void AddLog(string line)
        {
            lock (logs)
            {
                logs.Add(line);
            }
            Console.WriteLine(line);
        }

        // ---- the engine's bookkeeping ---------------------------------------------------------

        private static IEnumerable<MonoBehaviour> Running()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && b.onEnableSent);
        }

        private static void RunPhase(string message)
        {
            foreach (var b in Running())
            {
                if (b.startCalled)
                {
                    SendMessage(b, message);
                }
            }
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (var b in behaviours.ToArray().Where(x => !x.destroyed && x.awakeCalled && x.gameObject.activeInHierarchy))
            {
                SendMessage(b, message, args);
            }
        }

        /// <summary>Calls a message by name, private ones included; an exception is logged and the frame goes on.</summary>
        internal static void SendMessage(MonoBehaviour target, string message, params object[] args)
        {
            var method = FindMessage(target.GetType(), message, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                // A message declared to return IEnumerator is only called here, so its body never
                // runs, whereas the engine runs such a Start as a coroutine.
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            var key = type.AssemblyQualifiedName + ":" + message + ":" + argCount;
            MethodInfo method;
            if (!messageCache.TryGetValue(key, out method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == argCount);
                }
                messageCache[key] = method;
            }
            return method;
        }

        internal static void AddObject(GameObject go)
        {
            objects.Add(go);
        }

        internal static void ComponentAdded(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            behaviours.Add(behaviour);
            if (component.gameObject.activeInHierarchy)
            {
                Awaken(behaviour);
            }
        }

        private static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awakeCalled = true;
            SendMessage(behaviour, "Awake");
            UpdateEnabledState(behaviour);
        }

        private static void UpdateEnabledState(MonoBehaviour behaviour)
        {
            var shouldBe = behaviour.awakeCalled && !behaviour.destroyed && behaviour.isActiveAndEnabled;
            if (shouldBe != behaviour.onEnableSent)
            {
                behaviour.onEnableSent = shouldBe;
                SendMessage(behaviour, shouldBe ? "OnEnable" : "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var mono = behaviour as MonoBehaviour;
            if (mono != null && mono.awakeCalled)
            {
                UpdateEnabledState(mono);
            }
        }

        /// <summary>Wakes, enables or disables the scripts below an object whose active state changed.</summary>
        internal static void HierarchyActiveChanged(GameObject go)
        {
            foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (behaviour.gameObject.activeInHierarchy && !behaviour.awakeCalled)
                {
                    Awaken(behaviour);
                }
                else
                {
                    UpdateEnabledState(behaviour);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine c)
        {
            c.lastStepFrame = Time.frameCount;
            try
            {
                if (c.routine.MoveNext())
                {
                    c.waitingOn = c.routine.Current;
                    var wait = c.waitingOn as WaitForSeconds;
                    if (wait != null)
                    {
                        c.resumeTime = Time.time + wait.seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            c.done = true;
            coroutines.Remove(c);
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
                else if (c.lastStepFrame != Time.frameCount && Ready(c))
                {
                    Step(c);
                }
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (c.waitingOn is WaitForSeconds)
            {
                return Time.time >= c.resumeTime;
            }
            if (c.waitingOn is WWW)
            {
                return ((WWW)c.waitingOn).isDone;
            }
            if (c.waitingOn is Coroutine)
            {
                return ((Coroutine)c.waitingOn).done;
            }
            // Any other yielded value counts as ready, so the routine goes on in the next frame
            // after Update, while the engine resumes some instructions at other points, such as
            // WaitForEndOfFrame at the end of the frame.
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(Tuple.Create(Time.time + time, owner, method));
        }

        private static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => i.Item1 <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (!due.Item2.destroyed)
                {
                    SendMessage(due.Item2, due.Item3);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null))
            {
                pendingDestroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
            }
        }

        private static void RunDestroys()
        {
            KeyValuePair<float, Object>[] due;
            while ((due = pendingDestroys.Where(p => p.Key <= Time.time).ToArray()).Length > 0)
            {
                foreach (var p in due)
                {
                    pendingDestroys.Remove(p);
                    DestroyNow(p.Value);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go.components.ToArray().Reverse())
                {
                    if (!(c is Transform))
                    {
                        DestroyComponent(c);
                    }
                }
                go.destroyed = true;
                go.transform.destroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                objects.Remove(go);
            }
            else if (component != null && component.gameObject != null && !(component is Transform))
            {
                DestroyComponent(component);
            }
            else
            {
                // A Transform also lands here and is only marked destroyed, while the engine
                // refuses to destroy a Transform and logs an error instead.
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (behaviour.onEnableSent)
                {
                    behaviour.onEnableSent = false;
                    SendMessage(behaviour, "OnDisable");
                }
                if (behaviour.awakeCalled)
                {
                    SendMessage(behaviour, "OnDestroy");
                }
                behaviours.Remove(behaviour);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }
    }
}
