using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IFacebookData
	{
		string getFacebookID();
		void setDidConnectToFB(bool flag);
		void setFacebookID(string text);
	}
}
