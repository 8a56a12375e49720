// Stand-in for the Facebook SDK for Unity: the callback types.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    /// <summary>Told false when Facebook's UI covers the game and true when the game shows again.</summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
