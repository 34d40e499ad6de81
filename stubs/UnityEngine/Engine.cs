// Stand-in for Unity's engine (UnityEngine): the frame loop that Unity runs, game time and level loading.
// Whoever plays the game (example/, tests/) builds each level's objects and calls Engine.RunFrame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour owner, float due, Action action)> timers = new List<(MonoBehaviour, float, Action)>();
        static float time;

        // The objects of the scene, for the host to read.
        public static IReadOnlyList<GameObject> objects => scene;

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        internal static void Later(MonoBehaviour owner, float seconds, Action action) => timers.Add((owner, time + seconds, action));

        static bool Live(MonoBehaviour behaviour) => scene.Contains(behaviour.gameObject);

        // One frame: Start once before a behaviour's first Update, Update on each live behaviour of an
        // active object, then the due coroutines and Invokes. A level may be loaded mid-frame.
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            time += deltaTime;
            foreach (var behaviour in scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                if (!Live(behaviour)) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (Live(behaviour)) Call(behaviour, "Update");
            }
            foreach (var timer in timers.Where(t => t.due <= time).ToList())
            {
                timers.Remove(timer);
                if (Live(timer.owner)) timer.action();
            }
        }
    }

    public static class Time
    {
        public static int frameCount;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Scenes are not written: the caller builds the new level's objects.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.scene.RemoveAll(o => !Engine.kept.Contains(o));
        }
    }
}
