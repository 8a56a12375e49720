/*
 * Holds the paired weight and free-spin-count tables used for the extra free spins draw. They
 * start from built-in defaults and Parse can replace them from a server side-experience entry.
 * Both arrays are indexed together, so a parse that leaves one empty or of unequal length falls
 * back to the defaults for both.
 */
using System;
using MelriRia;

namespace MelriRia
{
    public class AdditionalFreeSpinsFromSymbolSideExperienceOdds : ISideExperienceOdds
    {
        /// <summary>
        /// Relative weights; entry i sets the chance of awarding NumberOfFreeSpins[i].
        /// </summary>
        public int[] OddsPerFreeSpins;
        public int[] NumberOfFreeSpins;

        public AdditionalFreeSpinsFromSymbolSideExperienceOdds()
        {
            LoadDefaults();
        }

        private void LoadDefaults()
        {
            OddsPerFreeSpins = new int[] {10, 5, 2};
            NumberOfFreeSpins = new int[] {1, 2, 3};
        }

        /// <summary>
        /// Only an entry whose name field equals getOddsUniqueName is read. An entry with another
        /// name or no name leaves the arrays as they are and is not counted as a failure. JSON
        /// numbers are cast to int, so fractional values are truncated.
        /// </summary>
        public void Parse(JSONObject jsonObject)
        {
            bool succesFullParsed = true;
            if (jsonObject.hasFieldOfType(A.j.afs(34267), JSONObject.Type.STRING))
            {
                if (string.Equals(jsonObject.GetField(A.j.afs(34267)).str, getOddsUniqueName()))
                {
                    if (jsonObject.hasFieldOfType(A.j.afs(65841), JSONObject.Type.ARRAY))
                    {
                        JSONObject sideExperienceOdds = jsonObject.GetField(A.j.afs(65841));
                        if (sideExperienceOdds.Count > 0)
                        {
                            OddsPerFreeSpins = new int[sideExperienceOdds.Count];
                            for (int i = 0; i < sideExperienceOdds.Count; i++)
                            {
                                OddsPerFreeSpins[i] = (int) sideExperienceOdds[i].f;
                            }
                        }
                        else
                        {
                            succesFullParsed = false;
                        }
                    }
                    else
                    {
                        succesFullParsed = false;
                    }

                    if (jsonObject.hasFieldOfType(A.j.afs(65874), JSONObject.Type.ARRAY))
                    {
                        JSONObject sideExperienceValue = jsonObject.GetField(A.j.afs(65874));
                        if (sideExperienceValue.Count > 0)
                        {
                            NumberOfFreeSpins = new int[sideExperienceValue.Count];
                            for (int i = 0; i < sideExperienceValue.Count; i++)
                            {
                                NumberOfFreeSpins[i] = (int) sideExperienceValue[i].f;
                            }
                        }
                        else
                        {
                            succesFullParsed = false;
                        }
                    }
                    else
                    {
                        succesFullParsed = false;
                    }
                }
            }

            // Also catches one array replaced and the other not, for example three default counts
            // against four parsed weights.
            if (OddsPerFreeSpins.Length != NumberOfFreeSpins.Length)
            {
                succesFullParsed = false;
            }

            if (!succesFullParsed)
            {
                LogManager.sharedManager.LogError(A.j.afs(65909));
                // Restores both arrays together, discarding any array that did parse.
                LoadDefaults();
            }
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL;
        }

        /// <summary>
        /// Null means OddService.getCurrentOdds picks no additional odds table for this side
        /// experience.
        /// </summary>
        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
