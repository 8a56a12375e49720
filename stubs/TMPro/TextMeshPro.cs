// Stand-in for TextMesh Pro: TextMeshPro, the label component placed in the world.
namespace TMPro
{
    /// <summary>A world-space TextMesh Pro label; all it holds is in TMP_Text.</summary>
    public class TextMeshPro : TMP_Text { }
}
