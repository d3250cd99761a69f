/*
 * Stand-in for the game engine's player loop (not the engine itself). It finds Awake, Start,
 * Update, FixedUpdate and OnApplicationQuit by name on each behaviour and calls them in the
 * engine's order: Awake once the scene is built or its object is activated, Start before the
 * behaviour's first update, FixedUpdate in fixed 0.02 s steps, Update each frame, then coroutines.
 * A frame is stepped with a given step, or Run paces frames in real time until Application.Quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine.PlayerLoop
{
    public static class Loop
    {
        public const float FixedStep = 0.02f;

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static float fixedPending;
        private static bool begun;

        /// <summary>
        /// The elapsed game time that WaitForSeconds counts.
        /// </summary>
        public static float time { get; private set; }

        public static bool quitting { get; private set; }

        /// <summary>
        /// Forgets the last scene and resets time, input, the camera and the window.
        /// </summary>
        public static void NewScene()
        {
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            fixedPending = 0f;
            begun = false;
            time = 0f;
            quitting = false;
            Time.deltaTime = 0f;
            Input.Reset();
            Camera.main = null;
            Screen.Reset();
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (begun)
            {
                WakeActive();
            }
        }

        /// <summary>
        /// Ends the building of the scene: every behaviour on an active object gets its Awake.
        /// </summary>
        public static void Begin()
        {
            begun = true;
            WakeActive();
        }

        internal static void WakeActive()
        {
            if (!begun)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// Runs one frame that lasts the given seconds.
        /// </summary>
        public static void Step(float seconds)
        {
            if (!begun)
            {
                Begin();
            }
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in Live())
            {
                StartOnce(behaviour);
            }
            fixedPending += seconds;
            while (fixedPending >= FixedStep)
            {
                fixedPending -= FixedStep;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour behaviour in Live())
                {
                    Call(behaviour, "FixedUpdate");
                }
            }
            time += seconds;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour behaviour in Live())
            {
                StartOnce(behaviour);
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.resumeAt <= time && coroutine.owner.gameObject.activeInHierarchy)
                {
                    Resume(coroutine);
                }
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Steps frames in real time, about 60 a second, calling afterFrame after each, until
        /// Application.Quit.
        /// </summary>
        public static void Run(Action afterFrame)
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!quitting)
            {
                Thread.Sleep(16);
                double now = clock.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
                afterFrame();
            }
        }

        /// <summary>
        /// OnApplicationQuit goes to every behaviour on an active object, then the loop stops.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "OnApplicationQuit");
            }
            quitting = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            float wait = coroutine.routine.Current is WaitForSeconds delay ? delay.seconds : 0f;
            coroutine.resumeAt = time + wait;
        }

        private static List<MonoBehaviour> Live()
        {
            return behaviours.FindAll(behaviour => behaviour.gameObject.activeInHierarchy);
        }

        private static void StartOnce(MonoBehaviour behaviour)
        {
            if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            if (!behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[(type, name)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
