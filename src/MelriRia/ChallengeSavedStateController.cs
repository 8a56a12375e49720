/*
 * Loads and stores each challenge's completion flag and progress count as JSON in player
 * preferences. Keys join a fixed prefix, an optional stage name given at construction, and the
 * challenge id, so controllers built with different stages keep separate records.
 */
using UnityEngine;
using System;

using DeltaDNA;

namespace MelriRia
{
    public class ChallengeSavedStateController
    {

        private string defaultBonanzaCoinStageSetting;


        public ChallengeSavedStateController(string stage)
        {
            // Null and empty both become an empty string, so the key reduces to the prefix plus
            // the id.
            defaultBonanzaCoinStageSetting = string.IsNullOrEmpty(stage) ? string.Empty : stage;
        }

        private readonly static string PREFS_PROGRESS_KEY = "PREFS_PROGRESS_KEY";

        /// <summary>
        /// The saved state of the challenge, or null when it was never saved.
        /// </summary>
        public ChallengeState GetChallengeState(string id)
        {
            string key = PREFS_PROGRESS_KEY + defaultBonanzaCoinStageSetting + id;
            if (!PlayerPreferencesWriter.HasKey(key))
            {
                // Returning null lets callers keep their defaults for challenges never saved.
                return null;
            }
            return JsonUtility.FromJson<ChallengeState>(PlayerPreferencesWriter.GetString(key));
        }

        public void SaveChallengeState(string id, bool complete, int accumulated)
        {
            ChallengeState challenge_state = new ChallengeState();
            challenge_state.accumulated = accumulated;
            challenge_state.complete = complete;

            SaveChallengeState(id, challenge_state);
        }

        /// <summary>
        /// Keeps the state as JSON under the progress key, the stage and the challenge id.
        /// </summary>
        public void SaveChallengeState(string id, ChallengeState challenge_state)
        {
            PlayerPreferencesWriter.SetString(PREFS_PROGRESS_KEY + defaultBonanzaCoinStageSetting + id, JsonUtility.ToJson(challenge_state));
            // Writes to storage on every call.
            PlayerPreferencesWriter.Save();
        }
        /// <summary>
        /// Serializable so that JsonUtility can write and read its public fields.
        /// </summary>
        [System.Serializable]
        public class ChallengeState
        {
            public bool complete;
            public int accumulated;
        }
    }

}
