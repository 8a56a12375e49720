using System.Collections;
using MelriRia;
using UnityEngine;

public partial class SpinDirector
{
    /// <summary>
    /// How long one winning line stays up when the lines are shown one after another, or all of
    /// them when the display waits for them.
    /// </summary>
    private const float LINE_DISPLAY_DELAY = 1f;

    /// <summary>
    /// Slot and cascade display order: the result is reported (the machine adds the line win),
    /// then come the side-experience wins before the lines, the winning lines, the side-experience
    /// wins after them, the special wins (scatter, bonus, jackpot, mystery box) with their
    /// side-experience wins, the big win, the level up and the side-experience wins before the
    /// spin end; then EndSpin. Between stages it waits at a pause spot. Lines are shown one after
    /// another while cycling (auto spin), otherwise all together. When the behaviour does not wait
    /// for the lines and nothing special follows, the spin ends as soon as the lines are up, and
    /// they stay up until the next spin.
    /// </summary>
    private IEnumerator displayWinCoroutine()
    {
        bool shouldWaitForLineDisplay = getShouldWaitForLineDisplayByMachineType(displayBehaviour);
        bool shouldCycleThroughLines = getShouldCycleThroughLineByMachineType(isAutoSpinOn);
        bool hasSpecialResult = hasSpecialResultToDisplay() || hasBigWin();

        isDisplayingWins = true;
        if (displaySpinResultCallBack != null)
        {
            displaySpinResultCallBack(spinResult);
        }
        yield return PauseSpot();

        // A displayer that takes a side win holds the view until it hands the win back.
        yield return DisplaySideExperienceWin(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
        yield return StartCoroutine(PauseRoutine());
        yield return PauseSpot();

        if (spinResult.lineWinsList.Count > 0)
        {
            isDisplayingLines = true;
            if (m_machinesettings.SpecialEffects.animateSymbolsOnWin)
            {
                yield return StartCoroutine(runSymbolsAnimationBeforeLinesRoutine());
            }
            for (currentlyDisplayedLinesIndex = 0; currentlyDisplayedLinesIndex < spinResult.lineWinsList.Count; currentlyDisplayedLinesIndex++)
            {
                if (shouldCycleThroughLines)
                {
                    m_lineAnimator.clearLine();
                }
                // Showing the line raises its win (onLineShown -> onLineDisplayed -> onWinCallBack).
                m_lineAnimator.showLineWithSquares(spinResult.lineWinsList[currentlyDisplayedLinesIndex]);
                StartCoroutine(runSymbolAnimationsOnWinningLineCoroutine(currentlyDisplayedLinesIndex));
                if (shouldCycleThroughLines)
                {
                    yield return StartCoroutine(lineClearDelayRoutine(LINE_DISPLAY_DELAY));
                }
                yield return PauseSpot();
            }
            if (shouldWaitForLineDisplay && !shouldCycleThroughLines)
            {
                yield return StartCoroutine(lineClearDelayRoutine(LINE_DISPLAY_DELAY));
            }
        }

        // A spin that ends here asks for its spin-end wins first (once), and waits for them if any.
        bool spinEndWinsCollected = false;
        if (!shouldWaitForLineDisplay && !hasSpecialResult)
        {
            sideExperienceWins[SideExperienceWinPosition.BEFORE_SPIN_END].Clear();
            SumUpSideExperiencesForWinPosition(SideExperienceWinPosition.BEFORE_SPIN_END);
            spinEndWinsCollected = true;
            if (sideExperienceWins[SideExperienceWinPosition.BEFORE_SPIN_END].Count == 0)
            {
                EndSpin();
            }
        }

        yield return DisplaySideExperienceWin(spinResult, SideExperienceWinPosition.AFTER_LINE_DISPLAY);
        yield return StartCoroutine(PauseRoutine());
        yield return PauseSpot();

        for (; currentlyDisplayedWinIndex < spinResult.specialWins.Count; currentlyDisplayedWinIndex++)
        {
            WinningSymbolsCombination specialWin = spinResult.specialWins[currentlyDisplayedWinIndex];
            bool isScatter = specialWin.symbolType == OddsData.SYMBOLS.SCATTER;
            if (isScatter)
            {
                yield return displaySideExperienceWinsAt(SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY);
            }
            m_lineAnimator.clearLine();
            m_lineAnimator.showLineWithSquares(specialWin, false);
            yield return WaitWhilePaused();
            yield return PauseSpot();
            m_lineAnimator.clearLine();
            if (isScatter)
            {
                yield return displaySideExperienceWinsAt(SideExperienceWinPosition.AFTER_SCATTER_DISPLAY);
            }
            else if (specialWin.symbolType == OddsData.SYMBOLS.BONUS)
            {
                yield return displaySideExperienceWinsAt(SideExperienceWinPosition.AFTER_BONUS_DISPLAY);
            }
        }

        if (hasBigWin())
        {
            onWinCallBack(new BigWin(spinResult.winAmount, spinResult.bigWinType));
            yield return WaitWhilePaused();
            yield return PauseSpot();
            yield return displaySideExperienceWinsAt(SideExperienceWinPosition.AFTER_BIG_WIN_DISPLAY);
        }

        if (spinResult.hasLevelUp)
        {
            onWinCallBack(new LevelUp(spinResult.levelUpAmount));
            yield return WaitWhilePaused();
            yield return PauseSpot();
        }

        if (spinEndWinsCollected)
        {
            yield return DisplaySideExperienceWin(spinResult, SideExperienceWinPosition.BEFORE_SPIN_END);
            yield return PauseSpot();
        }
        else
        {
            yield return displaySideExperienceWinsAt(SideExperienceWinPosition.BEFORE_SPIN_END);
        }

        EndSpin();
    }

    /// <summary>
    /// Collects the directors' wins for a position (afresh, so a second scatter does not send the
    /// first one's again), sends them, waits for the displayers that took them, then waits at a
    /// pause spot.
    /// </summary>
    private IEnumerator displaySideExperienceWinsAt(SideExperienceWinPosition winPosition)
    {
        sideExperienceWins[winPosition].Clear();
        SumUpSideExperiencesForWinPosition(winPosition);
        yield return DisplaySideExperienceWin(spinResult, winPosition);
        yield return StartCoroutine(PauseRoutine());
        yield return PauseSpot();
    }

    /// <summary>
    /// Waits while the win just raised holds the flow (its screen resumes it on close), polling as
    /// the classic display does; a pause spot reached while paused would resume it at once.
    /// </summary>
    private IEnumerator WaitWhilePaused()
    {
        while (pauseActivated)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
}
