/*
 * Spawns sticky wild overlays over the symbols marked to become sticky, and keeps them under this
 * controller. When an entry marks the end of the experience, it hands every stored overlay to that
 * entry's reel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class PandaEasterStickySideExperienceAnimationController : MonoBehaviour, IStickySymbolAnimator
    {
        [SerializeField]
        GameObject m_StickyWildPrefab;

        /// <summary>
        /// Overlays created so far that have not yet been handed to a reel.
        /// </summary>
        List<GameObject> m_StickyWildInstances = new List<GameObject>(15);

        // MonoBehaviour's Callbacks

        void Start()
        {
        }

        void Update()
        {
        }

        // IStickySymbolAnimator's implementation

        public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion)
        {
            // Entries are processed in list order, and completion is signalled synchronously once
            // the loop ends.
            foreach (StickySymbolsSideExperienceSymbolData sd in symbolsSideExperienceData)
            {
                if (sd.shouldBecomeSticky)
                {
                    var go = Object.Instantiate(m_StickyWildPrefab) as GameObject;
                    // Sits 4.5 units along z from the symbol it covers.
                    go.transform.position = sd.symbol.transform.position + new Vector3(0.0f, 0.0f, 4.5f);
                    go.transform.parent = transform;

                    m_StickyWildInstances.Add(go);
                }

                // Checked after the sticky step, so an entry that is both sticky and ending has
                // its own overlay included in the handoff.
                if (sd.shouldEndExperience)
                {
                    foreach (var go in m_StickyWildInstances)
                    {
                        sd.reelObject.addReelObject(go);
                    }

                    m_StickyWildInstances.Clear();

                    // Entries after the ending one are not processed, even if they are marked
                    // sticky.
                    break;
                }
            }

            onCompletion();
        }

        public void SetMachineSettings(MachineSettings machineSettings) { }

        public void setReelSystemForAnimation(ReelSystem reelsystem) { }
    }
}
