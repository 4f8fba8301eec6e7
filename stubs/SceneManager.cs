// Stand-in for the Unity engine's scene manager and the two UI components that the scripts hide.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;
        internal static int? pending;

        // The current scene ends at the end of the frame and the host builds this one
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.output("load scene " + sceneBuildIndex);
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
    }
}
