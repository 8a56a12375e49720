/*
 * Shows a special-win overlay for five poker results: four of a kind, royal flush, straight flush,
 * wild royal flush and four deuces; any other result does nothing. shootWin activates the matching
 * layer and plays a tween chain that pushes it back in z, dips further and returns, with a whoosh
 * at the start and a coin sound at the end of the first move. If the chain ends without a close, a
 * coroutine keeps pulsing the layer and its sparks controller starts, with the controller's close
 * notice routed to closing this screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class VideoPokerSpecialWinXP : MonoBehaviour
	{

		/// <summary>
		/// The layer picked by shootWin; every tween and the close logic act on it, so it stays
		/// null until shootWin gets one of the five results.
		/// </summary>
		private GameObject m_winLayer;
		public GameObject m_royalFlush;
		public GameObject m_straightFlush;
		public GameObject m_fourOfAKind;
		public GameObject m_wildRoyalFlush;
		public GameObject m_fourDueces;

		public tk2dUIItem m_closeButton;
		private GoTweenChain m_turnRotationMovementChain;
		private GoTweenFlow m_rotate;

		/// <summary>
		/// Set by onClose so that a chain which still completes does not start the pulse and
		/// sparks.
		/// </summary>
		private bool m_closePressed = false;

		public GameObject atmosphereParticleEffect;

		/// <summary>
		/// True once the sparks controller has started and has been told to close this screen.
		/// </summary>
		private bool m_closeNotified = false;

		public AudioClip m_whooseSound;
		public AudioClip m_coinsSound;

		/// <summary>
		/// One callback; a later registerToOnClose replaces the earlier one.
		/// </summary>
		private Action m_notifySpecialWinClose;
		void Awake()
		{
			m_closeButton.OnClick += onClose;
		}

		public void shootWin(ePokerResult result)
		{
			if(result == ePokerResult.POKER_RESULT_FOUROFAKIND)
			{
				m_winLayer = m_fourOfAKind;


				shootWinAux();
			}
			else if (result == ePokerResult.POKER_RESULT_ROYALFLUSH)
			{

				m_winLayer = m_royalFlush;
				shootWinAux();

			}else if (result == ePokerResult.POKER_RESULT_STRAIGHTFLUSH)
			{
				m_winLayer = m_straightFlush;
				shootWinAux();

			}else if (result == ePokerResult.POKER_RESULT_WILDROYALFLUSH)
			{
				m_winLayer = m_wildRoyalFlush;
				shootWinAux();


			}else if(result == ePokerResult.POKER_RESULT_FOURDUCES){
				m_winLayer = m_fourDueces;
				shootWinAux();
			}
		}

		private void shootWinAux()
		{
			m_winLayer.SetActive(true);
			m_turnRotationMovementChain = new GoTweenChain();
			m_turnRotationMovementChain.setOnCompleteHandler(onFinishShowingLayer);
			// Timing: a 0.15 s delay, 1.5 s to z 500, 0.6 s to z 600, 0.6 s back to z 500, then
			// 0.3 s, so onFinishShowingLayer fires about 0.15 + 1.5 + 0.6 + 0.6 + 0.3 = 3.15 s
			// after play.
			m_turnRotationMovementChain.appendDelay(0.15f);
			// Each target keeps the x and y the layer had when the chain was built and changes
			// only z.
			GoTween shrink = m_winLayer.transform.positionTo(1.5f, new Vector3(m_winLayer.transform.position.x, m_winLayer.transform.position.y, 500));
			shrink.setOnInitHandler(onShrinkWhoosh);
			shrink.setOnCompleteHandler(onNumbersPopSound);
			GoTweenChain r = m_turnRotationMovementChain.append(shrink);
			m_turnRotationMovementChain.append(m_winLayer.transform.positionTo(0.6f, new Vector3(m_winLayer.transform.position.x, m_winLayer.transform.position.y, 600)));
			GoTweenChain expand = m_turnRotationMovementChain.append(m_winLayer.transform.positionTo(0.6f, new Vector3(m_winLayer.transform.position.x, m_winLayer.transform.position.y, 500)));
			GoTweenChain DELAY = m_turnRotationMovementChain.appendDelay(0.3f);
			m_turnRotationMovementChain.play();

		}

		public void registerToOnClose(Action close)
		{
			m_notifySpecialWinClose = close;
		}

		void onClose()
		{
			// The registered callback runs first, before any effect is stopped.
			m_notifySpecialWinClose();
			m_closePressed = true;
			Go.killAllTweensWithTarget(m_turnRotationMovementChain);
			// The effect is stopped and unparented, so hiding this screen does not hide it and its
			// remaining particles can finish.
			if (atmosphereParticleEffect != null) { atmosphereParticleEffect.GetComponent<ParticleSystem>().Stop(); atmosphereParticleEffect.transform.parent = null; }
			// Once sparks run, closing is handed over: m_canClose lets the sparks loop end, this
			// object is hidden, and the controller later calls close through m_notifyClose. Before
			// that point the screen closes directly.
			if (m_closeNotified)
			{
				m_winLayer.GetComponent<VideoPokerSpecialXPSparksController>().m_canClose = true;
				gameObject.SetActive(false);
			}else{
				close();
			}
		}

		void close()
		{
			GetComponent<Screen>().Close();
		}

		IEnumerator scale()
		{
			// Each cycle moves to z 550 over 2.5 s and back to 500 over 2.5 s, and the 2 × 2.5 = 5
			// s wait matches one cycle; the loop runs until Unity stops the coroutine, for example
			// when this object is deactivated.
			float scaleTime = 2.5f;
			while (true)
			{
				GoTweenChain chain = new GoTweenChain();
				GoTweenChain shrink = chain.append(m_winLayer.transform.positionTo(scaleTime, new Vector3(m_winLayer.transform.position.x, m_winLayer.transform.position.y, 550)));
				GoTweenChain expand = chain.append(m_winLayer.transform.positionTo(scaleTime, new Vector3(m_winLayer.transform.position.x, m_winLayer.transform.position.y, 500)));
				chain.play();
				yield return new WaitForSeconds(2 * scaleTime);
			}
		}

		void OnDestroy()
		{
			atmosphereParticleEffect = null;
			m_closeButton.OnClick -= onClose;
		}

		void onFinishShowingLayer(AbstractGoTween tween)
		{
			// Skipped when close was pressed during the intro chain.
			if (!m_closePressed)
			{
				Coroutine co = StartCoroutine(scale());

				m_winLayer.GetComponent<VideoPokerSpecialXPSparksController>().play();
				// Subscribes with +=, so each completion of the intro chain adds one more
				// subscription of close.
				m_winLayer.GetComponent<VideoPokerSpecialXPSparksController>().m_notifyClose += close;
				m_closeNotified = true;
			}

		}

		void onShrinkWhoosh(AbstractGoTween Tween){
			if(m_whooseSound != null){
				SoundManager.sharedManager().playEffectAndDestroy(m_whooseSound);
			}
		}

		void onNumbersPopSound(AbstractGoTween Tween){
			if(m_coinsSound != null){
				SoundManager.sharedManager().playEffectAndDestroy(m_coinsSound);
			}
		}
	}
}
