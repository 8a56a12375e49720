/*
 * A side-bar symbol whose tint is written straight into its sprite material's _Tint value, and
 * which exposes a separate glare sprite for the highlight tweens.
 */
using UnityEngine;
using MelriRia;

namespace MelriRia
{
    public class PandaEasterSideReelSymbol : MonoBehaviour
    {
        // Global fields

        private Color m_Tint;

        [SerializeField]
        tk2dSprite m_Sprite;
        [SerializeField]
        tk2dSprite m_GlareSprite;

        private static readonly string tintName = "_Tint";
        private Material m_Material;

        public Color tint
        {
            get
            {
                return m_Tint;
            }
            set
            {
                m_Tint = value;
                // Writes through to the cached material, so Awake must have run before the first
                // assignment.
                m_Material.SetColor(tintName, m_Tint);
            }
        }

        public tk2dSprite glareSprite
        {
            get
            {
                return m_GlareSprite;
            }
        }

        // Initialization

        void Awake()
        {
            m_Tint = Color.gray;
            // Reading material gives this renderer its own instance, so tinting one symbol leaves
            // the others unchanged.
            m_Material = m_Sprite.GetComponent<MeshRenderer>().material;
        }
    }
}
