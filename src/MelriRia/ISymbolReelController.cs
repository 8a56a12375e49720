/*
 * Animates to an integer result through coroutines or through animateTo with a finish callback and
 * a notify flag.
 */
using System;
using System.Collections;

namespace MelriRia
{
    public interface ISymbolReelController
    {
        Action onComplete { get; set; }

        IEnumerator DisplayNumberAnimation(int result, bool specialEffect);

        IEnumerator setupRoutine(int result);

        void animateTo(int result, Action onFinished, bool notify);
    }
}
