// Stand-in for the Unity engine (UnityEngine): placeholders so the UnityEngine.UI and UnityEngine.SceneManagement namespaces exist.
namespace UnityEngine.UI
{
    internal static class Placeholder { }
}

namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}
