/*
 * Summary screen component that shows the free spin count and total win, then runs a close
 * callback. Awake caches the text components and hooks the close button. Construct writes the
 * texts and relies on those cached references, so it is called after instantiation. The stored
 * callback runs only once the Screen has finished closing.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class FreeSpinsSummaryScreen : MonoBehaviour {

		public GameObject freeSpinsNumObject;
		public GameObject winAmountObject;
		public GameObject closeButtonObject;

		private ITextComponent freeSpinsNumText;
		private ITextComponent winAmountText;
		private Screen screen;
		private System.Action onCloseCallback;
		

		public void Construct(int freeSpinsNum, long winAmount, System.Action onClose) {
			this.winAmountText.text = Tools.getNumericFormatString(winAmount);
			this.freeSpinsNumText.text = freeSpinsNum.ToString();
			this.onCloseCallback = onClose;
		}

		void Awake () {
			this.screen = this.GetComponent<Screen>();
			this.freeSpinsNumText = ((ITextComponent)this.freeSpinsNumObject.GetComponent(typeof(ITextComponent)));
			this.winAmountText = ((ITextComponent)this.winAmountObject.GetComponent(typeof(ITextComponent)));
			var closeButton = this.closeButtonObject.GetComponent<tk2dUIItem>();
			closeButton.OnClick += CloseButton_OnClick;
		}

		void CloseButton_OnClick ()
		{
			this.screen.Close(()=>{this.onCloseCallback();});
		}
	}
}
