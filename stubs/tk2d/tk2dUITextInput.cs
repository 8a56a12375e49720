// Stand-in for 2D Toolkit (tk2d): tk2dUITextInput, a text field that holds its text.
using UnityEngine;

/// <summary>A text field; there is no keyboard, so only code sets Text or gives it focus.</summary>
public class tk2dUITextInput : MonoBehaviour
{
    [SerializeField] string text = "";
    bool isSelected;

    public string Text { get { return text; } set { text = value ?? ""; } }

    public bool IsFocus { get { return isSelected; } }

    public void SetFocus(bool focus) { isSelected = focus; }
}
