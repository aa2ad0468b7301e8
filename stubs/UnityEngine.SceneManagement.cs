// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene takes effect at the end of the frame, when every
// root object is destroyed and the scene the host registered under that name (Player.RegisterScene) is built.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Player.pendingScene = sceneName; }
    }
}
