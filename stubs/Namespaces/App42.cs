// Stand-in for App42 by ShepHertz (backend SDK): only its namespace, which the game imports and uses nothing from.

namespace com.shephertz.app42.paas.sdk.csharp.user
{
    /// <summary>Placeholder so that `using com.shephertz.app42.paas.sdk.csharp.user;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
