// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's registered builders.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; private set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
        }

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }

        /// <summary>The switch happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
    }
}
