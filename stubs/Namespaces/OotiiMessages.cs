// Stand-in for ootii Message Dispatcher (messaging): only its namespace, which the game imports and uses nothing from.

namespace com.ootii.Messages
{
    /// <summary>Placeholder so that `using com.ootii.Messages;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
