/*
 * Shows a regular win amount with a half-transparent glow that turns twice by 120 degrees, then
 * closes itself. Awake sets up the screen, the glow's alpha and the close button, and Start plays
 * the optional win sound and the rotation chain. The close button or the end of the chain,
 * whichever comes first, notifies the registered listeners and closes the Screen.
 */
using TMPro;
using UnityEngine;
using System;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class VideoPokerWinLayer : MonoBehaviour
	{
		public TextMeshPro m_winLayerText;
		public GameObject m_glow;
		private Action m_notifyVideoPokerWinLayerClose;
		public tk2dUIItem m_closeButton;
		private Screen m_screen;
		private GoTweenChain m_glowRotation;
		public AudioClip m_winSound;
		private bool m_closeButtonPressed = false;
		public void Awake()
		{
			m_screen = GetComponent<Screen>();
			SpriteRenderer s = m_glow.GetComponent<SpriteRenderer>();
			// Keeps the glow's colour and sets only its alpha to 0.5.
			s.color = new Color(s.color.r, s.color.g, s.color.b, 0.5f);
			m_closeButton.OnClick += onClose;
		}

		private void OnDestroy()
		{
			m_closeButton.OnClick -= onClose;
			m_notifyVideoPokerWinLayerClose -= onClose;
		}

		public void registerToOnClose(Action onClose)
		{
			// Added with +=, so several listeners may be registered.
			m_notifyVideoPokerWinLayerClose += onClose;
		}

		public void setWin(long win)
		{
			m_winLayerText.text = Tools.getNumericFormatString(win);
		}

		void Start()
		{
			if(m_winSound != null){
				SoundManager.sharedManager().playEffectAndDestroy(m_winSound);
			}


			m_glowRotation = new GoTweenChain();

			// Two relative 1.3 s turns of 120 degrees each, 2.6 s and 240 degrees in all, before
			// the layer closes by itself.
			GoTweenChain c = m_glowRotation.append(m_glow.gameObject.transform.rotationTo(1.3f, Quaternion.Euler(0, 0, 120), true));
			m_glowRotation.append(m_glow.gameObject.transform.rotationTo(1.3f, Quaternion.Euler(0, 0, 120), true));
			m_glowRotation.setOnCompleteHandler(onAnimationCompleteClose);
			m_glowRotation.play();
		}

		public void onClose()
		{
			m_closeButtonPressed = true;

			 Go.killAllTweensWithTarget(m_glow.gameObject.transform);
			close();

		}

		void close(){

		
			// Listeners are called before the screen closes.
			m_notifyVideoPokerWinLayerClose();
			m_screen.Close();
		}

		void onAnimationCompleteClose(AbstractGoTween Tween)
		{
			// Skipped once the button has closed the layer, so listeners are not notified twice.
			if (!m_closeButtonPressed)
			{
				close();
			}
		}



	}
}
