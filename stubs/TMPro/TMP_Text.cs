// Stand-in for TextMesh Pro: TMP_Text, the base of TextMesh Pro labels; holds text and color (nothing is drawn).
using UnityEngine;

namespace TMPro
{
    /// <summary>A label; implements the game's ITextComponent like the game's modified TextMesh Pro.</summary>
    public abstract class TMP_Text : MonoBehaviour, ITextComponent
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected Color m_fontColor = Color.white;

        public virtual string text { get { return m_text; } set { m_text = value; } }

        public virtual Color color { get { return m_fontColor; } set { m_fontColor = value; } }
    }
}
