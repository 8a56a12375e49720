using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IFreeSpinsContainer
	{
		bool shouldHideSpinButton { get; }

		void playAddedFreeSpinsAnimation(int number, string text);
		void setFreeSpins(int number);
		void setPosition(Vector3 position);
	}
}
