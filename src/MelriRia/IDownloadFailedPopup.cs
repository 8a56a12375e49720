using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IDownloadFailedPopup
	{
		void Show(Action callback);
	}
}
