// Stand-in for the Facebook SDK for Unity: the Facebook.MiniJSON namespace, which the game only imports.
namespace Facebook.MiniJSON
{
    /// <summary>Placeholder so that `using Facebook.MiniJSON;` compiles; the game uses nothing from it.</summary>
    internal static class NamespacePlaceholder { }
}
