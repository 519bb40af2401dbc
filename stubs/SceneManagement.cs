// Stand-in for the engine's scene manager: a load happens at the end of the frame; every scene object
// is destroyed, then the host's builder for that name runs.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Engine.Print("error: Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
