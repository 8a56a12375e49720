using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Animates a spin's line win into the machine's win text, for machines that show the line win
	/// amount: a label at the win text counts the amount up, handing each gained part on, and the
	/// line-win sound plays as the count starts.
	/// </summary>
	public class LineWinGainAnimator : ILineWinGainAnimation
	{
		private const float GAIN_DURATION = 1f;

		private readonly Vector3 winTextPosition;
		private readonly string labelName;
		private GameObject gainLabel;
		private GoTween gainTween;
		private Action<long> onWinGained;
		private long gainedAmount;

		public LineWinGainAnimator(Vector3 winTextPosition, string machineTag)
		{
			this.winTextPosition = winTextPosition;
			labelName = machineTag + "LineWinGain";
		}

		public Action OnPlayLineWinSound { get; set; }

		/// <summary>
		/// The amount counted so far; each rise is handed to the caller as a gained part.
		/// </summary>
		public long GainedAmount
		{
			get { return gainedAmount; }
			set
			{
				long gained = value - gainedAmount;
				gainedAmount = value;
				gainLabel.GetComponent<tk2dTextMesh>().text = Tools.getNumericFormatString(value);
				onWinGained(gained);
			}
		}

		/// <summary>
		/// Stops a count still running and removes its label; what it has not handed on is lost.
		/// </summary>
		public void Reset()
		{
			if (gainTween != null)
			{
				gainTween.destroy();
				gainTween = null;
			}
			if (gainLabel != null)
			{
				UnityEngine.Object.Destroy(gainLabel);
				gainLabel = null;
			}
		}

		public void ShowLineWinGain(long lineWinAmount, Action<long> onWinGained)
		{
			Reset();
			this.onWinGained = onWinGained;
			gainedAmount = 0;
			gainLabel = new GameObject(labelName);
			gainLabel.transform.position = winTextPosition;
			gainLabel.AddComponent<tk2dTextMesh>();
			GoTweenConfig config = new GoTweenConfig().addTweenProperty(new LongTweenProperty("GainedAmount", lineWinAmount));
			gainTween = new GoTween(this, GAIN_DURATION, config, tween => Reset());
			gainTween.setOnBeginHandler(tween => { if (OnPlayLineWinSound != null) OnPlayLineWinSound(); });
			Go.addTween(gainTween);
		}
	}
}
