// Stand-in for 2D Toolkit (tk2d): tk2dSpriteCollectionData, a list of sprite names.
//
// Choice about unknown names: a collection that holds no definitions is a placeholder (the views
// ship no atlases). A placeholder accepts any name asked of it through GetSpriteIdByName (and so
// through tk2dBaseSprite.SetSprite): the name is added as a new definition and gets the next id.
// Once it has accepted a name it stays open (acceptsAnyName turns true). A collection that ships
// with names holds just those: an unknown name logs an error and gets id -1, as tk2d refuses it.
// spriteExists reports only names the collection holds, in both cases.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    /// <summary>The sprites; a sprite id is an index into this array.</summary>
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    /// <summary>True when unknown names are added rather than refused (see the file's top).</summary>
    public bool acceptsAnyName;

    public int Count { get { return spriteDefinitions == null ? 0 : spriteDefinitions.Length; } }

    public bool IsValidSpriteId(int id) { return id >= 0 && id < Count; }

    public bool spriteExists(string name) { return IndexOf(name) >= 0; }

    /// <summary>The id of the named sprite; a placeholder adds the name, otherwise -1 and an error.</summary>
    public int GetSpriteIdByName(string name)
    {
        int id = IndexOf(name);
        if (id >= 0) return id;
        if (name == null || (!acceptsAnyName && Count > 0))
        {
            Debug.LogError("tk2dSpriteCollectionData " + this.name + ": no sprite named '" + name + "'");
            return -1;
        }
        acceptsAnyName = true;
        id = Count;
        var grown = new tk2dSpriteDefinition[id + 1];
        if (id > 0) Array.Copy(spriteDefinitions, grown, id);
        grown[id] = new tk2dSpriteDefinition(name);
        spriteDefinitions = grown;
        return id;
    }

    int IndexOf(string name)
    {
        for (int i = 0; i < Count; i++)
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
        return -1;
    }
}
