// Stand-in for DeltaDNA (analytics): only its namespace, which the game imports and uses nothing from.

namespace DeltaDNA
{
    /// <summary>Placeholder so that `using DeltaDNA;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
