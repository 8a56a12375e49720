/*
 * Bonus logic driven by two tk2dUIItem buttons: setup receives a score, both buttons and an
 * onClose Action, and startBonus takes no arguments.
 */
using System;

namespace MelriRia.Bonuses
{
    public interface ITwoButtonsBonusLogics
    {
        void setup(int score, tk2dUIItem leftButton, tk2dUIItem rightButton, Action onClose);

        void startBonus();
    }
}
