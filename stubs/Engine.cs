// Stand-in of the Unity engine (not Unity itself): the player loop that the host drives frame by frame.
// It does no physics, rendering or sound: the host reports contacts and animation events by SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static bool building;

        // What the scripts threw, as the engine's console would log it.
        public static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects => objects;

        // One frame: Start for the newly active scripts, FixedUpdate, Update, the animators, the due Invoke calls, then a requested scene.
        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // This stub calls FixedUpdate exactly once per frame, just before Update. Unity runs
            // it on its own fixed timestep, so a frame can have no FixedUpdate or several.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
                {
                    if (behaviour.started && Runs(behaviour))
                    {
                        Call(behaviour, message);
                    }
                }
            }
            foreach (Animator animator in All<Animator>().Where(Runs))
            {
                animator.Update(Time.deltaTime);
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time + 1e-4).ToArray())
            {
                invokes.Remove(due);
                if (!due.target.destroyed)
                {
                    Call(due.target, due.method);
                }
            }
            Input.EndFrame();
            SceneManagement.SceneManager.LoadRequested();
        }

        // Destroys every object and clears the engine's state, as a new run of the player would start.
        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Object.Destroy(o);
            }
            invokes.Clear();
            errors.Clear();
            Input.EndFrame();
            Input.axes.Clear();
            Time.Advance(reset: true);
            Application.quitRequested = false;
            SceneManagement.SceneManager.Clear();
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        // Awake for the scripts of an object that is now active in a loaded scene.
        internal static void Wake(GameObject root)
        {
            if (building || root.destroyed || !root.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            for (int i = 0; i < root.transform.childCount; i++)
            {
                Wake(root.transform.GetChild(i).gameObject);
            }
        }

        internal static void Call(Component target, string method, object value = null)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || target.destroyed)
            {
                return;
            }
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private static T[] All<T>()
        {
            return objects.SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        private static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }
    }
}
