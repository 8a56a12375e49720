using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IAnimatedSymbol
	{
		GameObject AnimationGameObject { get; set; }

		void addUnderlyingSymbol(Symbol symbol);
		IEnumerator getAnimationForEvent(SymbolAnimationEvents symbolAnimationEvents, int number, bool flag);
		void setResourceRequestString(string text);
	}
}
