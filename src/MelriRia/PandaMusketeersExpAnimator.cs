/*
 * Shows a highlight prefab under this object with a sound effect before the scatter display,
 * replacing any earlier highlight. It holds the caller for two seconds, and OnSpinStart removes
 * the highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class PandaMusketeersExpAnimator : MonoBehaviour, ISymbolsRewardFreeSpinsAnimator
    {
        [SerializeField]
        GameObject m_HighLightPrefab;
        GameObject m_CurrentHighlight;
        public AudioClip soundEffect;

        public IEnumerator OnBeforeScatterDisplayEvent(SymbolsRewardFreeSpinsWin win)
        {
            // Removes the highlight from an earlier event so that only one exists at a time.
            if (m_CurrentHighlight != null)
            {
                Object.Destroy(m_CurrentHighlight);
            }

            SoundManager.sharedManager().playEffect(soundEffect);

            m_CurrentHighlight = Object.Instantiate(m_HighLightPrefab) as GameObject;
            m_CurrentHighlight.transform.parent = transform;

            // Holds the caller for two seconds while the highlight shows.
            yield return new WaitForSeconds(2.0f);
        }

        public void OnSpinStart()
        {
            if (m_CurrentHighlight != null)
            {
                Object.Destroy(m_CurrentHighlight);
            }
        }
    }
}
