/*
 * Builds jumping-wilds wins from the jumping-wilds data on a spin's symbols. Before line display
 * it returns a SPIN_END win, and for the AT_SPIN_START position a SPIN_START win. Both scan every
 * symbol of the result set and collect each JUMPING_WILDS_EXPERIENCE entry. Every other position,
 * and the after-lines hook, returns null.
 */
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
    public class JumpingWildsSideExperienceDirector : ISideExperienceDirector
    {
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            // A win is returned even when no symbol carries jumping-wilds data, unlike the Genie
            // director, which returns null in that case.
            var win = new JumpingWildsSideExperienceWin();
            win.eventType = JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_END;

            // The copy means the scan walks a snapshot of the symbols list.
            var symbols = new List<ResultSymbolData>(spinResult.resultSet.actualSymbolsArray.getResultSymbolsList());
            foreach (var symbol in symbols)
            {
                foreach (var sideExp in symbol.sideExperiences)
                {
                    if (sideExp.type == SideExperienceDataType.JUMPING_WILDS_EXPERIENCE)
                    {
                        win.symbols.Add((JumpingWildsSideExperienceSymbolData)sideExp);
                    }
                }
            }

            return win;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            if (winPosition == SideExperienceWinPosition.AT_SPIN_START)
            {
                var win = new JumpingWildsSideExperienceWin();
                win.eventType = JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_START;

                var symbols = new List<ResultSymbolData>(spinResult.resultSet.actualSymbolsArray.getResultSymbolsList());
                foreach (var symbol in symbols)
                {
                    foreach (var sideExp in symbol.sideExperiences)
                    {
                        if (sideExp.type == SideExperienceDataType.JUMPING_WILDS_EXPERIENCE)
                        {
                            win.symbols.Add((JumpingWildsSideExperienceSymbolData)sideExp);
                        }
                    }
                }

                return win;
            }

            // Positions other than AT_SPIN_START have no jumping-wilds win.
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
            // do nothing
        }
    }
}
