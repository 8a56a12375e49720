using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ILocalisedText
	{
		void SetText(string text);
	}
}
