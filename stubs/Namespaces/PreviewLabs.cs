// Stand-in for PreviewLabs PlayerPrefs (settings storage): only its namespace, which the game imports and uses nothing from.

namespace PreviewLabs
{
    /// <summary>Placeholder so that `using PreviewLabs;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
