using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The flying sack ("FlyingSackSmall") or diamond sack ("FlyingSackBig") of a sack win: the sack
	/// flies across the screen with its amount; a tap on it catches it and its coins fly to the win
	/// label, else it flies away. The screen then closes and reports the amount caught (0 when
	/// missed) and whether it was caught.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FlyingSackScreen : MonoBehaviour, IFlyingSackScreen
	{
		public tk2dUIItem sackButton;
		public tk2dTextMesh amountLabel;
		public Vector3 flightStart;
		public Vector3 flightEnd;
		public float flightSeconds = 4f;
		public float catchSeconds = 1f;

		private long winAmount;
		private Vector3 coinTargetPosition;
		private Action<long, bool> onClosed;
		private bool caught;

		public void setInitialCoinAmount(long winAmount, int totalBet)
		{
			this.winAmount = winAmount;
			amountLabel.text = Tools.getNumericFormatString(winAmount);
		}

		public void informAboutCoinTargetPosition(Vector3 winTextPosition)
		{
			coinTargetPosition = winTextPosition;
		}

		public void setOnClosedAction(Action<long, bool> onFlyingSackEnd)
		{
			onClosed = onFlyingSackEnd;
		}

		public void StartMoving()
		{
			sackButton.OnClick += onSackClick;
			StartCoroutine(fly());
		}

		private IEnumerator fly()
		{
			Transform sack = sackButton.transform;
			for (float time = 0; time < flightSeconds && !caught; time += Time.deltaTime)
			{
				sack.localPosition = Vector3.Lerp(flightStart, flightEnd, time / flightSeconds);
				yield return null;
			}
			sackButton.OnClick -= onSackClick;
			if (caught)
			{
				Tools.ShootCoinsAt(sack.position, coinTargetPosition, catchSeconds, 10, this);
				yield return new WaitForSeconds(catchSeconds);
			}
			long amount = caught ? winAmount : 0;
			bool didCatch = caught;
			Screen screen = GetComponent<Screen>();
			screen.onClose += (Screen closed) => onClosed(amount, didCatch);
			screen.Close();
		}

		private void onSackClick()
		{
			caught = true;
		}
	}
}
