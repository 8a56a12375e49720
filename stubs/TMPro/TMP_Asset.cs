// Stand-in for TextMesh Pro: TMP_Asset and TMP_FontAsset, the font asset a label draws with.
namespace TMPro
{
    /// <summary>Base of TextMesh Pro assets (an engine asset; TextMesh Pro's is a ScriptableObject).</summary>
    public abstract class TMP_Asset : UnityEngine.Object { }

    /// <summary>A font; a blank placeholder, as nothing is drawn.</summary>
    public class TMP_FontAsset : TMP_Asset { }
}
