/*
 * Free-spin reward animation: a coroutine before scatter display and a hook at spin start.
 */
using System.Collections;

namespace MelriRia
{
    public interface ISymbolsRewardFreeSpinsAnimator
    {
        IEnumerator OnBeforeScatterDisplayEvent(SymbolsRewardFreeSpinsWin win);

        void OnSpinStart();
    }
}
