/*
 * Counts a balance shown on a text from the amount on screen toward a new target, frame by frame
 * in Update; setImmediate jumps at once, and Create must attach it first so the text is set.
 */
using UnityEngine;

namespace MelriRia.GUI
{
	/// <summary>
	/// Shows a balance on a text, counting from the shown amount to a new one over a duration.
	/// </summary>
	public class GUIBalanceComponent : MonoBehaviour
	{
		private const float DEFAULT_DURATION = 1f;

		private ITextComponent text;
		private long shown;
		private long from;
		private long target;
		private float duration;
		private float elapsed;

		public static GUIBalanceComponent Create(ITextComponent text, GameObject host)
		{
			GUIBalanceComponent component = host.AddComponent<GUIBalanceComponent>();
			component.text = text;
			return component;
		}

		public void setImmediate(long balance)
		{
			from = target = balance;
			elapsed = duration = 0f;
			show(balance);
		}

		public void setBalance(long balance, float duration)
		{
			from = shown;
			target = balance;
			this.duration = duration;
			elapsed = 0f;
			if (duration <= 0f)
			{
				show(balance);
			}
		}

		public void addToDisplayedBalance(long change)
		{
			// Adds to the target, not the shown amount, so changes made during a count add up.
			setBalance(target + change, DEFAULT_DURATION);
		}

		private void Update()
		{
			if (shown == target || duration <= 0f)
			{
				return;
			}
			elapsed += Time.deltaTime;
			// Linear step: from 100 to 200 over 1 second shows 125 at 0.25 seconds, then exactly
			// 200 once elapsed reaches duration.
			show(elapsed >= duration ? target : from + (long)((target - from) * (elapsed / duration)));
		}

		private void show(long balance)
		{
			shown = balance;
			text.text = Tools.getNumericFormatString(balance);
		}
	}
}
