// Stand-in for the Unity engine: SceneManager (the scenes are the host's builders, see Engine).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = Engine.sceneNames.IndexOf(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            return new Scene { name = i < 0 ? "" : Engine.sceneNames[i] };
        }
    }
}
