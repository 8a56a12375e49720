/*
 * Shows the screen for a won challenge. The static factory loads and instantiates the screen
 * prefab, then fills in the medal, the stage texts and the formatted win amount on the new
 * instance. Unity runs Awake during instantiation of an active prefab, so the text components and
 * the close handler are already resolved when Construct writes to them. Start then scales the
 * medal in and plays a second sound when that tween ends. Pressing close runs the stored
 * completion action, if there is one, and then closes the attached Screen.
 */
using UnityEngine;

/// <summary>
/// Represents the challenge complete screen
/// </summary>
namespace MelriRia{
	public class ChallengeCompleteScreen : MonoBehaviour {

		public GameObject m_StageNameTextObject;
		public GameObject m_StageNumberTextObject;
		public GameObject m_WinAmountTextObject;
		public tk2dUIItem m_CloseButton;
		public tk2dSprite m_Medal;
		private ITextComponent m_StageNameTextMesh;
		private ITextComponent m_StageNumberTextMesh;
		private ITextComponent m_WinAmountTextMesh;
		private Screen m_Screen;
		public AudioClip m_ChallengeCompleteScreenEffect;
		public AudioClip m_StarAnimationEffect;
		private System.Action m_onComplete;

		/// <summary>
		/// Creates an instance of this screen
		/// </summary>
		public static ChallengeCompleteScreen Create(eChallengeRewardType challengeType, string stageName, string stageNumber, long winAmount, string requestTag, System.Action onComplete)
		{
			GameObject prefabScreenChallengesCompleteScreen = ResourceManager.sharedManager.LoadPrefab("Screen_ChallengesCompleteScreen", requestTag);
			GameObject ChallengeCompleteScreenGameObject = (GameObject)Instantiate(prefabScreenChallengesCompleteScreen);
			ChallengeCompleteScreen challengeCompleteScreen = ChallengeCompleteScreenGameObject.GetComponent<ChallengeCompleteScreen>();
			challengeCompleteScreen.Construct(challengeType, stageName, stageNumber, winAmount, onComplete);
			return challengeCompleteScreen;
		}
		
		/// <summary>
		/// Construct the specified stageName and stageNumber.
		/// </summary>
		/// <param name="stageName">Stage name.</param>
		/// <param name="stageNumber">Stage number.</param>
		public void Construct(eChallengeRewardType challengeType, string stageName, string stageNumber, long winAmount, System.Action onComplete)
		{
			// The medal sprite is looked up by the enum member's name, so each reward type needs a
			// sprite with exactly that name in the sprite collection.
			m_Medal.SetSprite(challengeType.ToString());

			m_StageNameTextMesh.text = stageName;
			m_StageNumberTextMesh.text = stageNumber;
			m_WinAmountTextMesh.text = Tools.getNumericFormatString(winAmount);
		
			m_onComplete = onComplete;
		}

		private void Awake()
		{
			m_StageNameTextMesh = (ITextComponent) m_StageNameTextObject.GetComponent(typeof(ITextComponent));
			m_StageNumberTextMesh = (ITextComponent) m_StageNumberTextObject.GetComponent(typeof(ITextComponent));
			m_WinAmountTextMesh = (ITextComponent) m_WinAmountTextObject.GetComponent(typeof(ITextComponent));
			m_CloseButton.OnClick += onCloseButton;
			m_Screen = GetComponent<Screen>();

			// Any spin sound is stopped before this screen's own effect plays, so the two do not
			// overlap.
			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(m_ChallengeCompleteScreenEffect);
		}
		
		private void Start()
		{
			playMedalAnimation();
		}
		
		private void playMedalAnimation()
		{
			// The medal starts at zero scale and grows to full size over one second; the BackOut
			// ease briefly overshoots before it settles.
			m_Medal.transform.localScale = Vector3.zero;
			GoTween scaleUpTween = m_Medal.transform.scaleTo(1.0f,Vector3.one);
			scaleUpTween.easeType = GoEaseType.BackOut;

			scaleUpTween.setOnCompleteHandler(t=>{
				SoundManager.sharedManager().playEffect(m_StarAnimationEffect);
			});

			Go.addTween(scaleUpTween);
		}
		
		private void onCloseButton()
		{
			// The callback runs before the screen closes; a null action is allowed and skipped.
			if (m_onComplete != null)
			{
				m_onComplete();
			}

			m_Screen.Close();
		}
	}
}
