/*
 * Holds the Genie tuning values: the chance per eligible spin, the cooldown in spins, and the
 * range for how many symbols to change. Defaults come from Parse_Default, and Parse replaces them
 * from a JSON object whose type is GENIE_SIDE_EXPERIENCE. The orig fields keep the configured
 * chance and cooldown, so debug values set by SetOddsToDebug can be undone by ResetOddsToOriginal.
 */
using UnityEngine;

namespace MelriRia
{
    class GenieSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        /// <summary>
        /// Configured values behind the live chance and cooldown; Parse and the constructor copy
        /// them into m_odds and m_spinsCoolDown.
        /// </summary>
        private float origOdds;
        private int origSpinsCoolDown;

        private float m_odds;
        public float ExperienceDisplayOdds
        {
            set { m_odds = value; }
            get { return m_odds; }
        }

        private int m_spinsCoolDown;
        public int spinsCoolDown
        {
            set { m_spinsCoolDown = value; }
            get { return m_spinsCoolDown; }
        }

        private int m_minNumOfWildsToChange;
        public int minNumOfWildsToChange
        {
            set { m_minNumOfWildsToChange = value; }
            get { return m_minNumOfWildsToChange; }
        }

        /// <summary>
        /// No setter: only Parse and Parse_Default change the upper bound.
        /// </summary>
        private int m_maxNumOfWildsToChange;
        public int maxNumOfWildsToChange
        {
            get { return m_maxNumOfWildsToChange; }
        }

        public GenieSideExperienceOdds()
        {
            Parse_Default();
            origOdds = m_odds;
            origSpinsCoolDown = m_spinsCoolDown;
        }

        public void Parse(JSONObject jsonObject)
        {

            bool Success = true;

            // A missing or different type leaves Success true, so nothing is reset and the live
            // values are rewritten from the unchanged originals.
            if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING))
            {
                if ((string.Equals(jsonObject.GetField("type").str, getOddsUniqueName())))
                {

                    //has spin cool down
                    if (jsonObject.hasFieldOfType("spin_cool_down", JSONObject.Type.NUMBER))
                    {
                        // The float cast truncates, so a value of 65.9 becomes 65.
                        origSpinsCoolDown = (int)jsonObject.GetField("spin_cool_down").f;
                    }
                    else
                    {
                        Success = false;
                    }

                    //has probability
                    if (jsonObject.hasFieldOfType("prob", JSONObject.Type.NUMBER))
                    {
                        origOdds = jsonObject.GetField("prob").f;
                    }
                    else
                    {
                        Success = false;
                    }

                    //has num of wilds
                    if (jsonObject.hasFieldOfType("num_of_wilds_min", JSONObject.Type.NUMBER))
                    {
                        m_minNumOfWildsToChange = (int)jsonObject.GetField("num_of_wilds_min").f;
                    }
                    else
                    {
                        Success = false;
                    }

                    //has num of wilds
                    if (jsonObject.hasFieldOfType("num_of_wilds_max", JSONObject.Type.NUMBER))
                    {
                        m_maxNumOfWildsToChange = (int)jsonObject.GetField("num_of_wilds_max").f;
                    }
                    else
                    {
                        Success = false;
                    }

                }
            }

            // If any of the four fields is missing, all values go back to the defaults, including
            // ones read earlier in this call.
            if (!Success)
            {
                LogManager.sharedManager.LogError("Genie SE Odds Not Found from server");
                Parse_Default();
                origOdds = m_odds;
                origSpinsCoolDown = m_spinsCoolDown;
            }

            m_odds = origOdds;
            m_spinsCoolDown = origSpinsCoolDown;

        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.GENIE_SIDE_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.GENIE_SIDE_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }




        /// <summary>
        /// Saves the live values first, so a second call before ResetOddsToOriginal would save 0.8
        /// and 1 as the originals.
        /// </summary>
        public void SetOddsToDebug()
        {
            origOdds = m_odds;
            origSpinsCoolDown = m_spinsCoolDown;

            m_odds = 0.8f;
            m_spinsCoolDown = 1;
        }

        public void ResetOddsToOriginal()
        {
            m_spinsCoolDown = origSpinsCoolDown;
            m_odds = origOdds;
        }

        private void Parse_Default()
        {
            // Defaults used both at construction and whenever the server JSON lacks a field.
            this.m_odds = 0.00769f;
            this.m_spinsCoolDown = 65;
            m_minNumOfWildsToChange = 4;
            m_maxNumOfWildsToChange = 6;
        }
    }
}
