// Stand-in for 2D Toolkit (tk2d): ITextComponent, the game's own text interface.
// The game's modified tk2d and TextMesh Pro implement it (tk2dTextMesh, TMPro.TMP_Text); it stands
// here because the plug-ins compile before the game.
using UnityEngine;

/// <summary>A label whose text the game reads and writes, whichever plug-in draws it.</summary>
public interface ITextComponent
{
    string text { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
}
