// Stands in for Unity's engine (see README.md): scenes, written from the scripts' calls. The host
// registers what each scene holds (scene files are not written); a name it never registered loads
// as an empty scene.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }

        public bool isLoaded
        {
            get
            {
                int own = handle;
                return own != 0 && World.loadedScenes.Exists(s => s.handle == own);
            }
        }
    }

    /// <summary>
    /// Loads and unloads finish at the end of the frame that asks for them.
    /// </summary>
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, mode);
            }
        }

        internal static void ClearSceneLoaded()
        {
            sceneLoaded = null;
        }

        /// <summary>
        /// Replaces the open scenes with the scene of this build index.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return World.Queue(() => World.LoadScene(World.SceneName(sceneBuildIndex), LoadSceneMode.Single));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return World.Queue(() => World.LoadScene(sceneName, mode));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return World.Queue(() => World.UnloadScene(sceneName));
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (Scene scene in World.loadedScenes)
            {
                if (scene.name == name)
                {
                    return scene;
                }
            }
            return new Scene { name = name };
        }
    }
}
