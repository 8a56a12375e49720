/*
 * A reel symbol holds a tk2d sprite, its dimensions and an optional IAnimatedSymbol. It also
 * provides static weighted random pickers for generating reel contents. setSymbol picks a sprite
 * name at random from a list and looks up dimensions by the symbol's OddsData.SYMBOLS name, while
 * setAnimatedSymbol links this symbol and an animated component in both directions. Reset returns
 * the symbol to a visible 1x1 state with no animation and records the 1x1 sprite size that the
 * bounds helpers scale by. Animation requests go through getAnimationForEvent, which returns null
 * unless an animated symbol is attached and shouldAnimate is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Symbol : MonoBehaviour
{
    /// <summary>
    /// Defaults to true; setting it to false makes getAnimationForEvent return null even when an
    /// animated symbol is attached.
    /// </summary>
    public bool shouldAnimate
    {
        get
        {
            return _shouldAnimate;
        }
        set
        {
            _shouldAnimate = value;
        }
    }
    /// <summary>
    /// Holds the sprite name chosen by setSymbol, with "_grey" added after GrayOutSprite swaps to
    /// the grey version.
    /// </summary>
    public string spriteName
    {
        get
        {
            return _spriteCollectionName;
        }
        private set
        {
            _spriteCollectionName = value;
        }
    }

    public MelriRia.IAnimatedSymbol animatedSymbol
    {
        get
        {
            return _animatedSymbol;
        }
        private set
        {
            _animatedSymbol = value;
        }
    }

    public int symbolIndex
    {
        get
        {
            return _symbolIndex;
        }
        private set
        {
            _symbolIndex = value;
        }
    }

    public MelriRia.SymbolDimensions dimensions
    {
        get
        {
            return _dimensions;
        }
        private set
        {
            _dimensions = value;
        }
    }

    //---------------------------------------------------------------
    private bool _shouldAnimate = true;
    /// <summary>
    /// Must be assigned before Awake, since Reset and the collection capture both read it.
    /// </summary>
    public tk2dSprite sprite;

    /// <summary>
    /// Taken from the sprite in Awake; setSymbol always draws sprites from this collection.
    /// </summary>
    private tk2dSpriteCollectionData _symbolCollection;
    private tk2dSpriteCollectionData _graphicsNodeCollection;

    /// <summary>
    /// Object hierarchy:
    /// Symbol
    ///     Symbol.sprite
    ///     Symbol.graphicsNode
    ///         Symbol.graphicsNode.sprite
    /// </summary>
    /// 
    [HideInInspector]
    public tk2dSprite graphicsNode;
    private string _spriteCollectionName;
    private MelriRia.IAnimatedSymbol _animatedSymbol;
    private int _symbolIndex;
    private MelriRia.SymbolDimensions _dimensions;
    public int height;
    public int width;
    [HideInInspector]
    public float symbol1x1Width;
    [HideInInspector]
    public float symbol1x1Height;
    //---------------------------------------------------------------
    // Use this for initialization
    void Awake()
    {
        // Reset runs before the collection is captured, so both read the same sprite.
        Reset();
        _symbolCollection = sprite.Collection;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Reset()
    {
        height = 1;
        width = 1;
        // Untrimmed bounds give the full cell size, which getGraphicsNodeBounds and
        // getSymbolBounds multiply from.
        symbol1x1Width = sprite.GetUntrimmedBounds().size.x;
        symbol1x1Height = sprite.GetUntrimmedBounds().size.y;
        // The graphics node starts as the symbol's own sprite, so GetGraphicsNodeSpriteName
        // returns its name.
        graphicsNode = sprite;

        //This happens when we have to reorganize the stack so this should be done
        animatedSymbol = null;
        // Turns the sprite back on after AnimatedSymbolWithSpriteAnimation hid it, and turns the
        // whole object back on as well.
        sprite.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public string GetGraphicsNodeSpriteName()
    {
        // Returns the current sprite definition's name, which AnimatedSymbolWithSpriteAnimation
        // uses to build its prefab name.
        return graphicsNode.GetCurrentSpriteDef().name;
    }

    public static MelriRia.SymbolDimensions getRandomSymbolWithMaxHeight(int reelNumber,
                                                            int maxHeight,
                                                            List<MelriRia.SymbolDimensions> symbolDimensionsForGeneration)
    {
        // Works on a copy, so the caller's list keeps all its entries.
        List<MelriRia.SymbolDimensions> trimmedDimensions = new List<MelriRia.SymbolDimensions>();

        foreach(MelriRia.SymbolDimensions dimensions in symbolDimensionsForGeneration)
        {
            trimmedDimensions.Add(dimensions);
        }

        // Tall entries are dropped unless they are stacks. With maxHeight 3, a height-4 non-stack
        // is removed, but a height-4 stack stays.
        int removedByHeight = trimmedDimensions.RemoveAll(x => (maxHeight < x.height && !x.isStack));


        // Contains is called on every entry, so specificReelsList must not be null even for
        // entries with no reel limit.
        int removedByReel = trimmedDimensions.RemoveAll(x =>
            {
            bool hasReelRestrictions = x.isLimitedToSpecificReels;
            bool reelExists = x.specificReelsList.Contains(reelNumber);
            return (hasReelRestrictions && !reelExists);
            }
            );


        int totalOdds = 0;

        foreach(MelriRia.SymbolDimensions dimensions in trimmedDimensions)
        {
            totalOdds += dimensions.odds;
        }

        // Gives a value from 0 to totalOdds - 1, since the upper bound of the integer Random.Range
        // is exclusive.
        int randomOdd = Random.Range(0, totalOdds);

        int counter = 0;

        // Cumulative odds choose the entry. With odds 5, 3, 2: values 0–4 pick the first, 5–7 the
        // second and 8–9 the third.
        for(int i = 0; i < trimmedDimensions.Count; i++)
        {
            counter += trimmedDimensions[i].odds;
            if(randomOdd < counter)
            {
                return trimmedDimensions[i];
            }
        }


        // Reached when the remaining odds add up to 0 (empty list or all zero): randomOdd is 0 and
        // no entry satisfies 0 < counter.
        return null;
    }

    public static int getRandomSymbolWithMaxSize(bool hasJackpot,
        MelriRia.MachineType machineType,
        int maxSize,
        List<int> symbolOdds,
        MelriRia.HeightConfiguration heightConfiguration)
    {
        // Index 0 is the result if the odds table adds up to zero.
        int symbolIndex = 0;

        // First try to see if we have a odds table to work with
        // this will be preferential over the manual setting
        if(symbolOdds != null && symbolOdds.Count > 0)
        {

            int totalOdds = 0;

            for(int i = 0; i < symbolOdds.Count; i++)
            {
                totalOdds += symbolOdds[i];
            }

            int randomOdd = Random.Range(0, totalOdds);

            int counter = 0;

            for(int i = 0; i < symbolOdds.Count; i++)
            {
                counter += symbolOdds[i];
                // Same cumulative pick. For [2, 0, 3], values 0–1 give index 0 and 2–4 give index
                // 2; a zero-weight index is never chosen.
                if(randomOdd < counter)
                {
                    symbolIndex = i;
                    break;
                }
            }
        }
        else
        {
            // With no odds table, indices are drawn at random until the height stored at that
            // index fits in maxSize.
            int[] heightConfigurationsArray = heightConfiguration.getSizesInArray();

            //We never want a symbol to come that
            //would be larger than the reel itself
            do
            {
                if(hasJackpot)
                {
                    // Covers indices 0–10, one more than the 0–9 range used without a jackpot.
                    symbolIndex = Random.Range(0, 11);
                }
                else
                {
                    symbolIndex = Random.Range(0, 10);
                }
                if(machineType == MelriRia.MachineType.CLASSIC)
                {
                    // Classic machines replace the earlier draw with one from indices 0–3.
                    symbolIndex = Random.Range(0, 4);
                }

            } while(maxSize < heightConfigurationsArray[symbolIndex]);
        }

        return symbolIndex;
    }

    public Vector3 getGraphicsNodePosition()
    {
        return graphicsNode.transform.position;
    }

    public Vector3 getGraphicsNodeBounds()
    {
        // Scales the 1x1 size by the symbol's dimensions. A 2x3 symbol with a 1.2 × 1.0 cell gives
        // 2.4 × 3.0.
        return new Vector3(symbol1x1Width * dimensions.width, symbol1x1Height * dimensions.height);
    }

    public Vector3 getSymbolPosition()
    {
        return sprite.transform.position;
    }

    public Vector3 getSymbolBounds()
    {
        // Always one cell, whatever the symbol's dimensions.
        return new Vector3(symbol1x1Width, symbol1x1Height);
    }

    public IEnumerator getAnimationForEvent(MelriRia.SymbolAnimationEvents symbolEvent, int reelNumber, bool soundShouldPlay = true)
    {
        if(null != animatedSymbol && shouldAnimate)
        {
            // The reel number is passed through unchanged; sprite-animation symbols play their
            // sound only for reel 0.
            return animatedSymbol.getAnimationForEvent(symbolEvent, reelNumber, soundShouldPlay);
        }
        return null;
    }

    public void setAnimatedSymbol(MelriRia.IAnimatedSymbol animatedSymbol)
    {
        // A null argument leaves any current animated symbol in place; only Reset clears it.
        if(null != animatedSymbol)
        {
            this.animatedSymbol = animatedSymbol;
            // Registers this symbol as an underlying piece; for sprite animations, the first
            // symbol registered names the prefab.
            animatedSymbol.addUnderlyingSymbol(this);
        }
    }

    /// <summary>
    /// Special symbol kinds that side experiences write into a result symbol's identifier; wild
    /// and scatter keep their OddsData.SYMBOLS values.
    /// </summary>
    public enum SymbolIdentifier
    {
        WILD = OddsData.SYMBOLS.WILD,
        SCATTER = OddsData.SYMBOLS.SCATTER,
        /// <summary>
        /// SPECIAL_WILD follows this value, so it becomes 101.
        /// </summary>
        BONUS_BUFFALO_SCATTER = 100,
        SPECIAL_WILD
    }

    public void setSymbol(OddsData.SYMBOLS symbol, List<string> symbolSpriteNames, MelriRia.HeightConfiguration heightConfiguration)
    {
        setSymbol((int)symbol, symbolSpriteNames, heightConfiguration);
    }

    public void setSymbol(MelriRia.SymbolDimensions dimension)
    {
        // Only the dimensions change; the sprite, sprite name and index stay as they were.
        dimensions = dimension;
    }

    public void setSymbol(int symbolIndex,
                          List<string> symbolSpriteNames,
                          MelriRia.HeightConfiguration heightConfiguration)
    {
        this.symbolIndex = symbolIndex;
        // The sprite name list must not be empty: Random.Range(0, 0) gives 0, and indexing index 0
        // would then throw.
        int randomNumber = Random.Range(0, symbolSpriteNames.Count);

        string spriteName = symbolSpriteNames[randomNumber];
        // Dimensions are looked up by enum name; an index that is not a named member turns into
        // its digits, such as "42".
        dimensions = heightConfiguration.getSymbolDimensionByItemId(((OddsData.SYMBOLS)symbolIndex).ToString());

        if(heightConfiguration.hasMysteryBox)
        {
            if(symbolIndex == (int)OddsData.SYMBOLS.BONUS)
            {
                // With a mystery box, the bonus sprite is set by the height configuration instead
                // of from this symbol's collection.
                heightConfiguration.setMysteryBoxSprite(sprite, spriteName);
            }
            else
            {
                bool spriteSet = sprite.SetSprite(_symbolCollection, spriteName);
            }
        }
        else
        {
            bool spriteSet = sprite.SetSprite(_symbolCollection, spriteName);
        }
        // The chosen name is recorded on every branch, including the mystery-box case.
        this.spriteName = spriteName;
    }

    /// <summary>
    /// Note, this currently only works for 1x1 symbols, as when there
    /// are huge symbols, then the sprite has to be faded per element
    /// in the multi-element symbol for it to work.
    /// </summary>
    public void GrayOutSprite()
    {
        // The suffix check stops repeated calls from producing names like "seven_grey_grey".
        if(!spriteName.EndsWith("_grey"))
        {
            if(sprite.Collection.spriteExists(spriteName + "_grey"))
            {
                spriteName += "_grey";
                // Uses the sprite's current collection, the same one just checked for the grey
                // name.
                sprite.SetSprite(spriteName);
            }
            else
            {
                // Without a grey version, the sprite and its name are left unchanged.
                MelriRia.LogManager.sharedManager.LogError(spriteName + " does not have a grey sprite counterpart");
            }
        }
    }
}
