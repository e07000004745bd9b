// Stand-in for the Unity engine's player loop, for the host (the example and the tests): it keeps
// the scene, steps frames, runs Start, Update and coroutines, and carries out Destroy. It is not
// Unity's; no physics and no drawing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(GameObject obj, double at)> destroying = new List<(GameObject, double)>();
        static double time;
        /// <summary>How the engine finds a script's methods by name: private or not.</summary>
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Every GameObject that is in the scene, in the order it was created.</summary>
        public static IReadOnlyList<GameObject> Objects => scene;

        /// <summary>Empties the scene and resets time, input and the ad networks.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            destroying.Clear();
            time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            ControlFreak2.CF2Input.axes.Clear();
            Heyzap.HZInterstitialAd.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
            admob.Admob.Reset();
        }

        /// <summary>One frame of the given length: Start once for new behaviours, Update, the
        /// coroutines that are due, then the destroys that are due.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var live = scene.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in live)
                if (!behaviour.started && Alive(behaviour) && behaviour.enabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in live)
                if (Alive(behaviour) && behaviour.enabled)
                    Call(behaviour, "Update");
            foreach (var entry in coroutines.ToArray())
                if (entry.resumeAt <= time)
                {
                    coroutines.Remove(entry);
                    if (Alive(entry.owner))
                        Run(entry.owner, entry.routine);
                }
            foreach (var entry in destroying.ToArray())
                if (entry.at <= time)
                {
                    destroying.Remove(entry);
                    scene.Remove(entry.obj);
                }
        }

        static bool Alive(MonoBehaviour behaviour) => behaviour.gameObject.activeSelf && scene.Contains(behaviour.gameObject);

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, AnyMethod, null, System.Type.EmptyTypes, null)
                ?.Invoke(behaviour, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            var routine = (IEnumerator)owner.GetType().GetMethod(method, AnyMethod)
                .Invoke(owner, null);
            Run(owner, routine);
        }

        static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
        }

        internal static void Destroy(GameObject obj, float seconds) => destroying.Add((obj, time + seconds));
    }
}
