// Stand-in for 2D Toolkit (tk2d): tk2dBaseSprite, a sprite that holds its collection, sprite id,
// color and scale (nothing is drawn).
// A sprite shipped without a collection gets a placeholder collection on its own GameObject the
// first time one is needed; a placeholder accepts any sprite name (see tk2dSpriteCollectionData).
// Bounds are those of a unit square centred on the sprite, times its scale.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] int _spriteId;

    public tk2dSpriteCollectionData Collection
    {
        get
        {
            if (collection == null) collection = gameObject.AddComponent<tk2dSpriteCollectionData>();
            return collection;
        }
        set { collection = value; }
    }

    public Color color { get { return _color; } set { _color = value; } }

    public Vector3 scale { get { return _scale; } set { _scale = value; } }

    public int spriteId { get { return _spriteId; } set { SetSprite(value); } }

    /// <summary>The current sprite's definition, or null when the id is not in the collection.</summary>
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return Collection.IsValidSpriteId(_spriteId) ? Collection.spriteDefinitions[_spriteId] : null; }
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef() { return CurrentSprite; }

    public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

    /// <summary>Shows the sprite of that id; an id the collection lacks is logged and ignored.</summary>
    public void SetSprite(int newSpriteId)
    {
        if (!Collection.IsValidSpriteId(newSpriteId))
        {
            Debug.LogError(name + ": sprite id " + newSpriteId + " is not in the collection");
            return;
        }
        _spriteId = newSpriteId;
    }

    /// <summary>Shows the named sprite; false when the collection refuses the name.</summary>
    public bool SetSprite(string spriteName) { return SetSprite(Collection, spriteName); }

    /// <summary>Switches to the named sprite of another collection; false (and no change) when it refuses the name.</summary>
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        if (newCollection == null) return false;
        int id = newCollection.GetSpriteIdByName(spriteName);
        if (id < 0) return false;
        collection = newCollection;
        _spriteId = id;
        return true;
    }

    /// <summary>Local-space bounds: a unit square times scale.</summary>
    public virtual Bounds GetBounds() { return GetUntrimmedBounds(); }

    public Bounds GetUntrimmedBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), 0f));
    }
}
