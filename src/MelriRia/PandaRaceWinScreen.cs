/*
 * Runs a competition win popup on a Screen component. Create fills the info and win labels, Awake
 * wires the close, collect and collect-and-share buttons, and Start plays the open sound. Each
 * button first calls the callback the caller assigned, then closes the screen, either at once or
 * after COLLECT_DELAY seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using TMPro;

namespace MelriRia {

	[RequireComponent(typeof(Screen))]
	public class PandaRaceWinScreen : MonoBehaviour, ICompetitionWinScreen {

		private Screen mScreen;

		public GameObject infoLabelObject;
		public GameObject winLabelObject;
		public GameObject closeButtonObject;
		public GameObject collectButtonObject;
		public GameObject collectAndShareButtonObject;
		public AudioClip openSound;

		public Action OnClose {
			get { return m_OnClose; }
			set { m_OnClose = value; }
		}

		public Action OnCollect {
			get { return m_OnCollect; }
			set { m_OnCollect = value; }
		}

		public Action OnCollectShare {
			get { return m_OnCollectShare; }
			set { m_OnCollectShare = value; }
		}

		/// <summary>
		/// Seconds to wait after a collect before closing; zero or less closes within the same
		/// click.
		/// </summary>
		public float COLLECT_DELAY;

		public Vector3 CollectButtonPosition {
			get { return collectButtonObject.transform.position; } 
		}

		private ITextComponent m_infoLabel;
		private ITextComponent m_winLabel;

		/// <summary>
		/// Awake must have run first, since that is where the label components are looked up.
		/// </summary>
		public void Create(string title, string info, string win_amount)
		{
			m_infoLabel.text = info;
			m_winLabel.text = win_amount;
		}

		private Action m_OnClose;
		private Action m_OnCollect;
		private Action m_OnCollectShare;

		private void Awake()
		{
			mScreen = GetComponent<Screen>();

			m_infoLabel = infoLabelObject.GetComponent<ITextComponent>();
			m_winLabel = winLabelObject.GetComponent<ITextComponent>();

			// The buttons are optional, but the info and win label objects are not checked and
			// must be assigned.
			if (closeButtonObject != null)
			{
				closeButtonObject.GetComponent<tk2dUIItem>().OnClick += onClose;
			}

			if (collectButtonObject != null)
			{
				collectButtonObject.GetComponent<tk2dUIItem>().OnClick += onCollect;
			}

			if (collectAndShareButtonObject != null)
			{
				collectAndShareButtonObject.GetComponent<tk2dUIItem>().OnClick += onCollectShare;
			}
		}

		private void Start()
		{
			if (openSound != null)
			{
				SoundManager.sharedManager().playEffect(openSound);
			}
		}

		private void Update()
		{
		}

		/// <summary>
		/// The callback runs before Close, so it still sees the open screen.
		/// </summary>
		private void onClose()
		{
			if (OnClose != null)
			{
				OnClose();
			}

			mScreen.Close();
		}

		private void onCollect()
		{
			// Disabling both collect buttons stops a second tap from invoking OnCollect again
			// while a delayed close is pending.
			collectButtonObject.GetComponent<tk2dUIItem>().enabled = false;
			if (collectAndShareButtonObject != null)
			{
				collectAndShareButtonObject.GetComponent<tk2dUIItem>().enabled = false;
			}

			if (OnCollect != null)
			{
				OnCollect();
			}

			if (COLLECT_DELAY > 0)
			{
				StartCoroutine(closeCoroutine());
			}
			else
			{
				mScreen.Close();
			}
		}

		/// <summary>
		/// Like onCollect, this button is disabled first so it cannot be tapped again while the close
		/// is delayed.
		/// </summary>
		private void onCollectShare()
		{
			collectAndShareButtonObject.GetComponent<tk2dUIItem>().enabled = false;

			if (OnCollectShare != null)
			{
				OnCollectShare();
			}
		
			if (COLLECT_DELAY > 0)
			{
				StartCoroutine(closeCoroutine());
			}
			else
			{
				mScreen.Close();
			}
		}

		/// <summary>
		/// Only reached when COLLECT_DELAY is positive; for example, 1.5 waits one and a half
		/// seconds of scaled time before closing.
		/// </summary>
		private IEnumerator closeCoroutine()
		{
			yield return new WaitForSeconds(COLLECT_DELAY);
			mScreen.Close();
		}
	}
}
