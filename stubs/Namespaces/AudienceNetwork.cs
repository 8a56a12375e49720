// Stand-in for Facebook Audience Network (ads): only its namespace, which the game imports and uses nothing from.

namespace AudienceNetwork
{
    /// <summary>Placeholder so that `using AudienceNetwork;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
