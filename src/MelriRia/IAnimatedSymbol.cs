using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// An animation attached to a reel symbol: plays the symbol's animation for a symbol event (birth,
	/// winning line, ...); Symbol delegates its animations to it.
	/// </summary>
	public interface IAnimatedSymbol
	{
		GameObject AnimationGameObject { get; set; }

		void addUnderlyingSymbol(Symbol symbol);
		IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelNumber, bool soundShouldPlay);
		void setResourceRequestString(string resourceString);
	}
}
