// Part of the Unity engine stand-in: the host-facing API (frames, reset, log) and the player loop behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host-facing: what the host program and the tests use to play the engine's part. A frame runs
    /// pending Start, Update, coroutines, animations and particles, LateUpdate, end-of-frame coroutines,
    /// then the destructions that are due. Message methods are found by name (any access, in the class
    /// or a base); an exception they throw is logged as an error and kept in Exceptions, and the loop goes on.
    /// </summary>
    public static partial class EngineHost
    {
        #region Members
        private static readonly List<string> s_Log = new List<string>();
        private static readonly List<Exception> s_Exceptions = new List<Exception>();
        private static readonly List<KeyValuePair<Object, double>> s_PendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

        /// <summary>Game time in seconds, kept in double so that sums of frames land on round values.</summary>
        internal static double s_Time;
        internal static double s_RealTime;
        internal static float s_DeltaTime;
        internal static float s_TimeScale = 1f;
        private static int s_FrameCount;
        private static bool s_AfterEndOfFrame = true;
        #endregion Members

        #region Host-facing
        /// <summary>
        /// Lines a player would see or hear, and the game's log, in order ("Warning: "/"Error: " prefixes).
        /// </summary>
        public static List<string> Log
        {
            get { return s_Log; }
        }

        /// <summary>
        /// When false, lines are kept in Log but not printed to the console.
        /// </summary>
        public static bool Echo { get; set; } = true;

        /// <summary>
        /// Exceptions thrown by message methods, coroutines and SendMessage receivers (each also logged as an error).
        /// </summary>
        public static List<Exception> Exceptions
        {
            get { return s_Exceptions; }
        }

        /// <summary>
        /// Destroys every scene object at once (with OnDestroy), clears time (timeScale back to 1), input,
        /// pending coroutines and destructions, loaded resources, the log and the exceptions; keeps the
        /// registered prefabs, which are built again on their next Load. Numbers read and written in the
        /// invariant culture, as on a device, whatever its language (Application.systemLanguage).
        /// </summary>
        public static void Reset()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            foreach (GameObject gameObject in GameObject.SceneObjects())
            {
                if (gameObject.transform.m_Parent == null)
                {
                    Object.DestroyImmediate(gameObject);
                }
            }
            Coroutine.StopEverything();
            s_PendingDestroys.Clear();
            s_Time = 0.0;
            s_RealTime = 0.0;
            s_DeltaTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_AfterEndOfFrame = true;
            Input.Clear();
            Resources.Clear();
            s_Log.Clear();
            s_Exceptions.Clear();
        }

        /// <summary>
        /// One frame of deltaTime seconds (Time.deltaTime is it times Time.timeScale).
        /// </summary>
        public static void Frame(float deltaTime)
        {
            s_FrameCount++;
            s_AfterEndOfFrame = false;
            s_DeltaTime = deltaTime * s_TimeScale;
            s_Time += s_DeltaTime;
            s_RealTime += deltaTime;

            RunStarts();
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                if (behaviour.m_Started && behaviour.IsActiveAndEnabled)
                {
                    SendLifeCycleMessage(behaviour, "Update");
                }
            }
            Coroutine.Resume(false);
            foreach (GameObject gameObject in GameObject.SceneObjects())
            {
                if (gameObject.InScene && gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.m_Components.ToArray())
                    {
                        component.Advance(s_DeltaTime);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                if (behaviour.m_Started && behaviour.IsActiveAndEnabled)
                {
                    SendLifeCycleMessage(behaviour, "LateUpdate");
                }
            }
            s_AfterEndOfFrame = true;
            Coroutine.Resume(true);
            RunDestroys();
        }

        /// <summary>
        /// Frames of deltaTime until the given seconds (unscaled) have passed.
        /// </summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (double elapsed = 0.0; elapsed < seconds - 1e-6; elapsed += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// The application goes to the background (true) or comes back (false): OnApplicationFocus and
        /// OnApplicationPause for the behaviours of active scene objects.
        /// </summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                if (paused && behaviour.m_Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    SendLifeCycleMessage(behaviour, "OnApplicationFocus", false);
                }
            }
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                if (behaviour.m_Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    SendLifeCycleMessage(behaviour, "OnApplicationPause", paused);
                }
            }
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                if (!paused && behaviour.m_Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    SendLifeCycleMessage(behaviour, "OnApplicationFocus", true);
                }
            }
        }
        #endregion Host-facing

        #region Player loop
        internal static int FrameCount
        {
            get { return s_FrameCount; }
        }

        /// <summary>
        /// The frame whose end a WaitForEndOfFrame yielded now waits for.
        /// </summary>
        internal static int EndOfFrameStamp
        {
            get { return s_AfterEndOfFrame ? s_FrameCount + 1 : s_FrameCount; }
        }

        /// <summary>
        /// The behaviours of the scene's objects, in creation order (a snapshot).
        /// </summary>
        private static List<MonoBehaviour> SceneBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.SceneObjects())
            {
                foreach (Component component in gameObject.m_Components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        /// <summary>
        /// Start for every awoken, active and enabled behaviour that has not started (also those a Start creates).
        /// </summary>
        private static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour behaviour in SceneBehaviours())
                {
                    if (!behaviour.m_Started && behaviour.m_Awoken && behaviour.IsActiveAndEnabled)
                    {
                        behaviour.m_Started = true;
                        started = true;
                        IEnumerator routine = SendLifeCycleMessage(behaviour, "Start") as IEnumerator;
                        if (routine != null && behaviour.IsActiveAndEnabled)
                        {
                            behaviour.StartCoroutine(routine);
                        }
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, double time)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, double>(obj, time));
        }

        /// <summary>
        /// Destroys the objects whose destruction is due.
        /// </summary>
        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> pending in s_PendingDestroys.ToArray())
            {
                if (pending.Value <= s_Time + 1e-6)
                {
                    s_PendingDestroys.Remove(pending);
                    Object.DestroyImmediate(pending.Key);
                }
            }
        }
        #endregion Player loop

        #region Messages
        /// <summary>
        /// Calls a life cycle message (no argument, or the given ones) if the behaviour's class declares it.
        /// </summary>
        internal static object SendLifeCycleMessage(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName, args.Length, args.Length == 1 ? args[0] : null);
            return method != null ? Invoke(behaviour, method, args.Length > 0 ? args : null) : null;
        }

        /// <summary>
        /// The method SendMessage calls: one taking the value, else one without parameter.
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string methodName, object value)
        {
            return FindMethod(type, methodName, 1, value) ?? FindMethod(type, methodName, 0, null);
        }

        /// <summary>
        /// The most derived instance method of that name and parameter count (any access); with one
        /// parameter, it must accept the value.
        /// </summary>
        private static MethodInfo FindMethod(Type type, string methodName, int parameterCount, object value)
        {
            string key = type.FullName + ":" + methodName + ":" + parameterCount + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo found;
            if (s_Messages.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type current = type; current != null && found == null; current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || method.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length != parameterCount)
                    {
                        continue;
                    }
                    if (parameterCount == 1 && value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
                    {
                        continue;
                    }
                    if (parameterCount == 1 && value == null && parameters[0].ParameterType.IsValueType)
                    {
                        continue;
                    }
                    found = method;
                    break;
                }
            }
            s_Messages[key] = found;
            return found;
        }

        /// <summary>
        /// Invokes a message method; an exception it throws is reported and null returned.
        /// </summary>
        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception exception)
            {
                Report(exception);
                return null;
            }
        }

        /// <summary>
        /// Keeps the exception and logs it as an error with its stack trace.
        /// </summary>
        internal static void Report(Exception exception)
        {
            s_Exceptions.Add(exception);
            Debug.LogError(exception.ToString());
        }

        /// <summary>
        /// Adds a line to the log and prints it when Echo is on.
        /// </summary>
        internal static void Write(string line)
        {
            s_Log.Add(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }
        #endregion Messages
    }
}
