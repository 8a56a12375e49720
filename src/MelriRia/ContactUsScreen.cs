using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The support form that the video-poker settings open: it is filled in with the player's
	/// details (device id, level, app version) before it is shown, and closes with its button.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class ContactUsScreen : MonoBehaviour
	{
		public string resourceTag;
		public tk2dTextMesh detailsText;
		public tk2dUIItem closeButton;

		void Awake()
		{
			closeButton.OnClick += onClosePress;
		}

		public void setSupportFormData(IPlayer player)
		{
			detailsText.text = string.Format("ID {0}\nLevel {1}\nV{2}", player.getDeviceId(), player.getLevel(), GameConfig.data.APP_VERSION);
		}

		private void onClosePress()
		{
			GetComponent<Screen>().Close();
		}
	}
}
