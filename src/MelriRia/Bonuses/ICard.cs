/*
 * Contract for a single card: a settable touch handler, a sprite list that can only be written, a
 * revealed flag, and calls to click, display, enable, disable and reset it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public interface ICard
    {
        EventHandler onCardTouch { get; set; }

        /// <summary>
        /// Setter only, so callers can hand the card its sprites but cannot read them back through
        /// this interface.
        /// </summary>
        List<Sprite> sprites { set; }

        bool wasRevealed { get; }

        void OnCardClick();

        void displayReset(Action onAnimationEnd);

        void Display(TreasureData treasureData, Sprite sprite, Action onAnimationEnd);

        void Disable();

        void Enable();

        void Reset();
    }
}
