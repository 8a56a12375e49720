// Stand-in for Simple Disk Utils (disk space): only its namespace, which the game imports and uses nothing from.

namespace SimpleDiskUtils
{
    /// <summary>Placeholder so that `using SimpleDiskUtils;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
