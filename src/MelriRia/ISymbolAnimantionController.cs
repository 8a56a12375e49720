/*
 * Symbol animation that plays and signals through a settable onComplete.
 */
using System;

namespace MelriRia
{
    public interface ISymbolAnimantionController
    {
        Action onComplete { get; set; }

        void PlayAnimation();
    }
}
