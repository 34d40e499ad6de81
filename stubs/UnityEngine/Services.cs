// Stand-in for Unity's engine (UnityEngine): saved preferences kept in memory, and plain stand-ins for
// the leaderboard and the sound device, which are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    // The leaderboard is a sign-in service: nobody is signed in, so the score is only written out.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"leaderboard {board}: {score} not reported, nobody is signed in");
            callback(false);
        }
    }

    // The sound device is not rebuilt: a source only keeps what it would play.
    public class AudioClip : Object { }

    public class AudioListener : Component { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }
}
