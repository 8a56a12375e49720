// Stand-in for 2D Toolkit (tk2d): tk2dSpriteDefinition, one named sprite of a collection.
using System;

/// <summary>One sprite of a tk2dSpriteCollectionData; only its name is kept (nothing is drawn).</summary>
[Serializable]
public class tk2dSpriteDefinition
{
    public string name;

    public tk2dSpriteDefinition() { }

    public tk2dSpriteDefinition(string name) { this.name = name; }
}
