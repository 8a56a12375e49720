using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IInfoScreen
	{
		void setPayValues(IPayTable iPayTable);
		void setSymbolSprites(tk2dSpriteCollectionData tk2dSpriteCollectionData);
	}
}
