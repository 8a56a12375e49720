/*
 * Picks which animated-symbol component, if any, a symbol object gets. A symbol both wider and
 * taller than one cell gets AnimatedHugeSymbol. Otherwise, one whose identifier has a sprite
 * animation in the machine settings gets AnimatedSymbolWithSpriteAnimation. hasSymbolAnimation
 * applies the same two tests without adding anything.
 */
using UnityEngine;

namespace MelriRia
{
    public class AnimatedSymbolFactory
    {
        //---------------------
        public static IAnimatedSymbol addAnimatedSymbolToObject(GameObject symbolObject,
            SymbolDimensions symbolDimension, MachineSettings machineSettings)
        {
            // Both sides must exceed one cell: a 2x1 or 1x3 symbol falls through to the
            // sprite-animation test.
            if(1 < symbolDimension.width && 1 < symbolDimension.height)
            {
                return symbolObject.AddComponent<AnimatedHugeSymbol>();
            }
            else if(machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(symbolDimension.symbolIdentifier))
            {
                return symbolObject.AddComponent<AnimatedSymbolWithSpriteAnimation>();
            }

            // Returning null leaves the symbol without animation, since Symbol.setAnimatedSymbol
            // ignores null.
            return null;
        }

        public static bool hasSymbolAnimation(SymbolDimensions symbolDimension, MachineSettings machineSettings)
        {
            // This is the same width-and-height rule as addAnimatedSymbolToObject, written as
            // nested checks.
            if(1 < symbolDimension.width)
            {
                if(1 < symbolDimension.height)
                {
                    return true;
                }

            }

            if(machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(symbolDimension.symbolIdentifier))
            {
                return true;
            }

            return false;
        }
    }
}
