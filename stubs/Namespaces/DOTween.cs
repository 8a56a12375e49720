// Stand-in for DOTween (tweening): only its namespace, which the game imports and uses nothing from.

namespace DG.Tweening
{
    /// <summary>Placeholder so that `using DG.Tweening;` compiles.</summary>
    internal static class NamespacePlaceholder { }
}
