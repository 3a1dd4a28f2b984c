// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement): only the
// members that the game's scripts, the start and the tests call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>As in Unity, a load takes effect at the beginning of the next frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.scenes[sceneBuildIndex]);
    }
}
