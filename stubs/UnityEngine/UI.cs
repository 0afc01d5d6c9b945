// Stand-in for the Unity engine: the UI components and the scene manager. Nothing is drawn and
// scenes have no content.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Keeps the loaded scene names and the active one. Loading a scene destroys the objects of
    /// the scenes it replaces, but for those kept with DontDestroyOnLoad.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<string> _loaded = new List<string>();
        internal static string _active = "";

        public static Scene GetActiveScene() => new Scene { name = _active };

        public static void LoadScene(string _sceneName)
        {
            foreach (GameObject l_object in StandInHost._objects.Where(o => !o._keepOnLoad))
            {
                StandInHost.DestroyNow(l_object);
            }
            _loaded.Clear();
            _loaded.Add(_sceneName);
            _active = _sceneName;
        }//LoadScene()

        public static bool UnloadScene(string _sceneName) => _loaded.Remove(_sceneName);
    }
}
