/*
 * Turns on decorative effect objects of a sliding offer according to the tag strings passed to
 * Construct.
 */
using UnityEngine;

namespace MelriRia {

    public class PandaSlidingOfferVisualController : MonoBehaviour, ISlidingOfferVisualController {

        [SerializeField]
        private GameObject m_GreenSmokeObject;
        [SerializeField]
        private GameObject m_TwinkleObject;
        [SerializeField]
        private GameObject m_BottomStarsFast;
        [SerializeField]
        private GameObject m_BottomStarsSlow;

        /// <summary>
        /// Each recognised tag activates its object; unknown tags are ignored, and repeated tags
        /// only activate the same object again. Nothing is switched off here, so objects whose tags
        /// are not named keep their prefab state. A null array logs a message, and an empty one
        /// does nothing.
        /// </summary>
        public void Construct(params string[] tags)
        {
            if (tags == null)
            {
                Debug.Log("No tags in popup construct");
            } 
            else 
            {
                for (int i = 0; i < tags.Length; i++) {
                    string tag = tags[i];
                    // Matching is exact and case-sensitive, so "#Twinkle" or "twinkle" activates
                    // nothing.
                    switch (tag)
                    {
                        case "#greensmoke":
                            m_GreenSmokeObject.SetActive(true);
                            break;
                        case "#twinkle":
                            m_TwinkleObject.SetActive(true);
                            break;
                        case "#bottom_stars_fast":
                            m_BottomStarsFast.SetActive(true);
                            break;
                        case "#bottom_stars_slow":
                            m_BottomStarsSlow.SetActive(true);
                            break;
                    }
                }
            }
        }
    }
}
