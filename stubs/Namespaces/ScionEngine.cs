// Stand-in for SCION (post-processing): only its namespace, which the game imports and uses nothing from.

namespace ScionEngine
{
    /// <summary>Placeholder so that `using ScionEngine;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
