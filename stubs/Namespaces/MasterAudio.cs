// Stand-in for Master Audio by Dark Tonic (audio): only its namespace, which the game imports and uses nothing from.

namespace DarkTonic.MasterAudio
{
    /// <summary>Placeholder so that `using DarkTonic.MasterAudio;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
