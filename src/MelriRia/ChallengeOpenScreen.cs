/*
 * Shows a challenge's instructions when it starts. Create loads and instantiates the prefab and
 * sets the text, relying on Awake having already resolved the text component. The Go button only
 * closes the attached Screen and reports nothing back to the caller.
 */
using UnityEngine;

/// <summary>
/// Represents the challenge open screen
/// </summary>
namespace MelriRia{
public class ChallengeOpenScreen : MonoBehaviour {
	
	public GameObject m_InstructionsTextObject;
	public tk2dUIItem m_GoButton;

	private ITextComponent m_InstructionTextMesh;
	private Screen m_Screen;

		/// <summary>
		/// Creates an instance of this screen
		/// </summary>
		public static ChallengeOpenScreen Create(string instructions, string requestTag)
		{
			GameObject prefabScreenChallengesOpenScreen = ResourceManager.sharedManager.LoadPrefab("Screen_ChallengesOpenScreen", requestTag);
			GameObject challengeOpenScreenGameObject = (GameObject)Instantiate(prefabScreenChallengesOpenScreen);
			ChallengeOpenScreen challengeOpenScreen = challengeOpenScreenGameObject.GetComponent<ChallengeOpenScreen>();
			challengeOpenScreen.SetInstructionsText(instructions);
			return challengeOpenScreen;
		}

	private void Awake()
	{
            m_InstructionTextMesh = (ITextComponent) m_InstructionsTextObject.GetComponent(typeof(ITextComponent));
			m_GoButton.OnClick += onClickGoButton;

			m_Screen = GetComponent<Screen>();
	}

	private void onClickGoButton()
	{
			m_Screen.Close();
	}

		public void SetInstructionsText(string text)
		{
			m_InstructionTextMesh.text = text;
		}
	}
}
