// Stands in for Unity's engine (see README.md): scene loading, carried out by Engine at the end
// of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.nextScene = sceneName; }
    }
}
