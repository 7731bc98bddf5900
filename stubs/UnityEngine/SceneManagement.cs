// Stand-in for the Unity engine: scene loading, done by the host's builder at the end of a frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static string requested;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// Only records the name for a later frame, unlike Unity, which also checks that the scene
        /// is in the build.
        /// </summary>
        public static void LoadScene(string sceneName) { requested = sceneName; }

        internal static void ClearHandlers() { sceneLoaded = null; }

        internal static void RaiseLoaded()
        {
            if (sceneLoaded == null) return;
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(active, LoadSceneMode.Single); }
                catch (Exception e) { Console.Error.WriteLine(handler.Target?.GetType().Name + " sceneLoaded: " + e); }
            }
        }
    }
}
