/*
 * Controls one on-screen card: its tk2d sprite, its hold, win, lose and glow overlays, and its
 * click item. flipCard builds a two-part rotation that swaps the face at the halfway point, and
 * the caller must play the returned chain. Clicks go to hold listeners and toggle the hold label,
 * or, in double-up mode, go to double-up listeners; each listener receives m_index.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia {
	public class VideoPokerCardController : MonoBehaviour {
	
		public GameObject m_holdLabel;

		bool m_isHold;

		public GameObject m_winLabel;
		public GameObject m_loseLabel;
		public GameObject m_glow;
		tk2dSprite m_cardImg;
		public int m_index;

		/// <summary>
		/// Multicast delegates: each register call adds the function again, so a function
		/// registered twice is called twice per click, and each unregister call removes one
		/// instance.
		/// </summary>
		Action<int> m_holdFunc;
		Action<int> m_doubleUpFunc;
		bool m_canHold;

		tk2dUIItem m_clickCard;

        public bool m_isPayTable;

		bool m_isFacingDown;
		bool m_isDoubleUp;
		bool m_isFirstFlip = true;

		public AudioClip m_flipCardSound;

        GoTween m_flipCardMidAniFirst;
        GoTween m_flipCardMidAniSecond;
        GoTween m_cardFaidingTween;

		void Awake() {	
			
			m_holdLabel.SetActive(false);
			m_winLabel.SetActive(false);
			m_loseLabel.SetActive(false);
			m_glow.SetActive(false);

			m_cardImg = gameObject.GetComponent<tk2dSprite>();
			m_clickCard = gameObject.GetComponent<tk2dUIItem>();
			m_clickCard.OnClick += onClick;

		}

        void OnDestroy()
        {
            m_clickCard.OnClick -= onClick;
        }

        /// <summary>
        /// Blocks clicks on the card while it fades; the tween's completion handler turns clicking
        /// back on.
        /// </summary>
        public void Fade(float duration, float alpha)
        {
            m_clickCard.enabled = false;
            m_cardFaidingTween = m_cardImg.Fade(duration, alpha);
            m_cardFaidingTween.setOnCompleteHandler(Tween => {
                m_clickCard.enabled = true;
            });
            Go.addTween(m_cardFaidingTween);
        }

		/// <summary>
		/// In hold mode the listeners receive m_index before setHold toggles the label, and nothing
		/// happens unless setCanHold(true) was called. In double-up mode only the double-up
		/// listeners run, and only if any are registered.
		/// </summary>
		void onClick() {
			if (!m_isDoubleUp) {
				if (m_canHold) {
					m_holdFunc(m_index);

					setHold(!m_isHold);
				}
			}

			if (m_isDoubleUp && m_doubleUpFunc != null) {
				m_doubleUpFunc(m_index);
			}
		}

        public void setIsPayTable(bool isPayTable)
        {
            m_clickCard.enabled = !isPayTable;
        }

		public void registerToNotifyHold(Action<int> func) {
			m_holdFunc += func;
		}

		public void registerToNotifyDoubleUp(Action<int> func) {
			m_doubleUpFunc += func;
		}

		public void unregisterToNotifyHold(Action<int> func) {
			m_holdFunc -= func;
		}

		public void unregisterToNotifyDoubleUp(Action<int> func) {
			m_doubleUpFunc -= func;
		}

        /// <summary>
        /// Re-enables clicking even if setIsPayTable or Fade turned it off.
        /// </summary>
        public void setCanHold(bool canHold){
            m_clickCard.enabled = true;
            m_canHold = canHold;
        }

		public void setGlow(bool isGlow) {
			m_glow.SetActive(isGlow);
		}

		public void setLose(bool isLost) {
			m_loseLabel.SetActive(isLost);
		}

		/// <summary>
		/// Does nothing while m_canHold is false, so the label and hold state stay unchanged until
		/// setCanHold(true) is called.
		/// </summary>
		public void setHold(bool toHold) {
			if (m_canHold) {
				m_holdLabel.SetActive(toHold);
				m_isHold = toHold;
			}
		}

		public void setDoubleUp(bool isDoubleUp) {
			m_isDoubleUp = isDoubleUp;
		}

		public void setWin(bool win) {
			m_winLabel.SetActive(win);
		}

		/// <summary>
		/// Sets the sprite named number_suit plus suffix, lower-cased. Values above ACE up to TEN
		/// use the enum's integer value as the number, and other values use the enum name: ACE of
		/// SPADES gives ace_spades, and TWO_WILD of HEARTS gives 2_heartswild_suffix. A NONE value
		/// always gives back, whatever the suit.
		/// </summary>
		public void flipCardNoAnimation(VideoPokerCard card) {
			string number;
			string name;
			string suffix;

			if (card.Value > eCardValue.ACE && card.Value <= eCardValue.TEN) {
				number = ((int)card.Value).ToString();
				suffix = string.Empty;
			}

			else if (card.Value == eCardValue.TWO_WILD) {
				number = "2";
				suffix = "WILD_SUFFIX";
			}

			else {
				number = card.Value.ToString();
				suffix = string.Empty;
			}
			

			if (card.Value == eCardValue.NONE) {
				name = "back";
			}

			else {
				name = (number + "_" + card.Suit.ToString() + suffix).ToLower();
			}
			

			bool toContinue = m_cardImg.SetSprite(name);
		}

		
		public GoTweenChain flipCard(VideoPokerCard card) {
			return flipCard(card, true);
		}


	    /// <summary>
	    /// Alpha is set to 1 at once, undoing any dimming. Each half rotates for 0.1 seconds, first
	    /// to a Y angle of 90 and then back to 0, so a played flip takes 0.2 seconds. The face
	    /// changes when the first half ends, while the card is edge-on.
	    /// </summary>
	    public GoTweenChain flipCard(VideoPokerCard card, bool playSound){

			m_cardImg.color = new Color(m_cardImg.color.r, m_cardImg.color.g, m_cardImg.color.b, 1);

			m_isFacingDown = false;

			float animationTime = 0.1f;

			// First half of animation - flipping the card on its side
			Quaternion upQuaternion = 		Quaternion.Euler(gameObject.transform.rotation.x, 90, gameObject.transform.rotation.z);
			m_flipCardMidAniFirst = gameObject.transform.rotationTo(animationTime, upQuaternion, false);
			m_flipCardMidAniFirst.setOnInitHandler((Tween) => {
				if (m_flipCardSound != null) {

                    if (playSound)
                    {
						
						// Sound plays only if a clip is set and playSound is true; on a pay table
						// card, a flip to a NONE back stays silent.
						if (!m_isPayTable || (m_isPayTable && card.Value != eCardValue.NONE))
                        {
                            SoundManager.sharedManager().playEffectAndDestroy(m_flipCardSound);
                        }
						
					}
				}
			});
			m_flipCardMidAniFirst.setOnCompleteHandler((Tween) => {

				flipCardNoAnimation(card);
			});

			// Second half of animation - flipping the card back up
			Quaternion downQuaternion = 		Quaternion.Euler(gameObject.transform.rotation.x, 0, gameObject.transform.rotation.z);
			m_flipCardMidAniSecond = gameObject.transform.rotationTo(animationTime, downQuaternion, false);
			
			// Chaining the two animations
			GoTweenChain cardAnimation = new GoTweenChain();
			cardAnimation.append(m_flipCardMidAniFirst);
			cardAnimation.append(m_flipCardMidAniSecond);

            return cardAnimation;
		}

        /// <summary>
        /// Stops every tween on the sprite, including a running fade, and sets alpha back to 1.
        /// </summary>
        public void cancelAlpha()
        {
            Go.killAllTweensWithTarget(m_cardImg);
            m_cardImg.color = new Color(m_cardImg.color.r, m_cardImg.color.g, m_cardImg.color.b, 1);
        }

		IEnumerator play() {
			yield return new WaitForSeconds(1);

			GoTweenChain flipdealCard = flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.ACE));

			yield return new WaitForSeconds(1);

			GoTweenChain flipHoldCard = flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.THREE));
	
            yield return new WaitForSeconds(1);

			flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE));

			yield return new WaitForSeconds(1);

			GoTweenChain drawCard = flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE));
        }
		
    	void Update() {
		}
	}
}
