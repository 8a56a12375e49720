using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum eCardValue
	{
		NONE,
		ACE,
		TWO,
		TWO_WILD,
		THREE,
		FOUR,
		FIVE,
		SEVEN,
		EIGHT,
		TEN,
		JACK,
		QUEEN,
		KING
	}
}
