// Stand-in for the Unity engine: time, input, log, prefs and coroutine yields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static int frameCount { get { return Engine.frame; } }
    }

    public static class Input
    {
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetButtonDown(string button) { return down.Contains(button); }
        public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float value) ? value : 0; }
        /// <summary>
        /// This stub returns the same value as GetAxis, while Unity smooths GetAxis and leaves
        /// GetAxisRaw unsmoothed.
        /// </summary>
        public static float GetAxisRaw(string axis) { return GetAxis(axis); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are kept only in memory here, while Unity stores them between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal int since;
        internal float wait;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class StateMachineBehaviour : Object
    {
    }
}
