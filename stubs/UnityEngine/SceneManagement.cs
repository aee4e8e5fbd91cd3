// Stand-in for the Unity engine: scene loading. The host registers a builder for each scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the live scene is destroyed and the named one is built.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
