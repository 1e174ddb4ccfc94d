// Stand-in for UnityEngine.SceneManagement: one scene at a time. Engine scenes are not here, so loading
// a scene destroys the objects not kept with DontDestroyOnLoad and reports the new scene as loaded.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => true;
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = "Main", buildIndex = 0 };
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static int sceneCountInBuildSettings { get; set; } = 1;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex.ToString(), sceneBuildIndex);
        /// <summary>
        /// Keeps the old buildIndex; Unity gives the named scene its own.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(sceneName, active.buildIndex);
        /// <summary>
        /// Loads at once and returns a finished operation; Unity loads over later frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return Done(); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return Done(); }

        private static AsyncOperation Done() { var op = new AsyncOperation(); op.Finish(); return op; }

        private static void LoadScene(string name, int index)
        {
            foreach (GameObject go in EngineLoop.SceneObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
                go.DestroyNow();
            active = new Scene { name = name, buildIndex = index };
            Time.timeSinceLevelLoad = 0f;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
