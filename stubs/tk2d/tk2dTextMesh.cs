// Stand-in for 2D Toolkit (tk2d): tk2dTextMesh, a label that holds its text and color (nothing is drawn).
using UnityEngine;

/// <summary>Holds what the game writes; implements the game's ITextComponent like the game's modified tk2d.</summary>
public class tk2dTextMesh : MonoBehaviour, ITextComponent
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;

    public string text { get { return _text; } set { _text = value; } }

    public Color color { get { return _color; } set { _color = value; } }
}
