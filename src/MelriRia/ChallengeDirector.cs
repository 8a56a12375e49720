/*
 * Decides at which moment of the win presentation a challenge result becomes a ChallengeWin. For a
 * requested position, it gathers challenge symbol data from the reels (only before line display)
 * and takes the first challenge result in the spin's result set. It returns a win only when that
 * result's type belongs to the position. The two wrappers ask for the before-lines and after-lines
 * positions; big-win types need a direct call with AFTER_BIG_WIN_DISPLAY.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class ChallengeDirector : ISideExperienceDirector
	{
		public ChallengeDirector()
		{
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		/// <summary>
		/// Returns null when the result set has no challenge result or when the challenge type is
		/// shown at another position.
		/// </summary>
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			List<IChallengeSymbolData> challengeSymbols = new List<IChallengeSymbolData>();
			// Symbols are gathered only before line display; at other positions the list stays
			// empty.
			if (winPosition == SideExperienceWinPosition.BEFORE_LINE_DISPLAY)
			{
				// get the challenge symbols
				SymbolsArray symbolsArray = spinResult.resultSet.actualSymbolsArray;
				List<ResultSymbolData> symbolList = symbolsArray.getResultSymbolsList();
				using (List<ResultSymbolData>.Enumerator enumerator = symbolList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ResultSymbolData current = enumerator.Current;
						// A symbol can carry several side experiences; only challenge ones are
						// kept, cast to IChallengeSymbolData.
						foreach (ISideExperienceSymbolData current2 in current.sideExperiences)
						{
							if (current2.type == SideExperienceDataType.CHALLENGE_EXPERIENCE)
							{
								challengeSymbols.Add((IChallengeSymbolData)current2);
							}
						}
					}
				}
			}
			ChallengeResultData challengeResultData = null;
			// Only the first challenge result is used; any later ones are ignored.
			foreach (ISideExperienceResultData current3 in spinResult.resultSet.GetSideExperiencesResultData())
			{
				if (current3.type == SideExperienceDataType.CHALLENGE_EXPERIENCE)
				{
					challengeResultData = (ChallengeResultData)current3;
					break;
				}
			}
			// if the challenge is a big win challenge, give the reward at the big win display timing
			// if the challenge is a symbol collection challenge, give the reward before lines
			if (challengeResultData != null)
			{
				// Big, mega and ultra challenges show after the big-win display, symbol collection
				// before lines, and flying sack or diamond after lines. Any other type, such as
				// bonus score or genie, shows at every position. Example: a mega-win result asked
				// for at AFTER_LINE_DISPLAY sets showsHere false and returns null.
				bool isBigWinType = challengeResultData.challengeType == eChallengeType.BIG_WIN_CHALLENGE || challengeResultData.challengeType == eChallengeType.MEGA_WIN_CHALLENGE || challengeResultData.challengeType == eChallengeType.ULTRA_WIN_CHALLENGE;
				bool isSymbolCollection = challengeResultData.challengeType == eChallengeType.SYMBOL_COLLECTION_CHALLENGE;
				bool isFlyingSackType = challengeResultData.challengeType == eChallengeType.FLYING_SACK_CHALLENGE || challengeResultData.challengeType == eChallengeType.FLYING_DIAMOND_CHALLENGE;
				bool showsHere = true;
				if (isBigWinType && winPosition != SideExperienceWinPosition.AFTER_BIG_WIN_DISPLAY)
				{
					showsHere = false;
				}
				else if (isSymbolCollection && winPosition != SideExperienceWinPosition.BEFORE_LINE_DISPLAY)
				{
					showsHere = false;
				}
				else if (isFlyingSackType && winPosition != SideExperienceWinPosition.AFTER_LINE_DISPLAY)
				{
					showsHere = false;
				}
				if (showsHere)
				{
					// With symbols the win carries them; otherwise it carries an empty list and
					// the displayer works from the result data alone.
					if (0 < challengeSymbols.Count)
					{
						return new ChallengeWin(challengeSymbols, challengeResultData);
					}
					if (challengeResultData != null)
					{
						return new ChallengeWin(new List<IChallengeSymbolData>(), challengeResultData);
					}
				}
			}
			return null;
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return this.getExperienceWinForPosition(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return this.getExperienceWinForPosition(spinResult, SideExperienceWinPosition.AFTER_LINE_DISPLAY);
		}
	}
}
