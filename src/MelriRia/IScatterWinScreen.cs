/*
 * Scatter win screen constructed from machine settings, a win and a completion callback.
 */
using System;

namespace MelriRia
{
    public interface IScatterWinScreen
    {
        void Construct(MachineSettings machineSettings, IWin win, Action onComplete);
    }
}
