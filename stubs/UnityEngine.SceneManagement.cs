// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement): a load ends the
// current scene's objects and records the name; the host builds the new scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string loaded;

        public static void LoadScene(string sceneName)
        {
            GameObject.inScene.Clear();
            Host.invokes.Clear();
            Host.coroutines.Clear();
            loaded = sceneName;
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene { name = loaded };
        }
    }
}
