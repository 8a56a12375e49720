/*
 * Adds a second close button that declines the prompt exactly like the first.
 */
using UnityEngine;

namespace MelriRia
{
public class RateWindowWithTwoCloseButtons : RateWindow {

	public tk2dUIItem secondCloseBtn;

	new void Start()
	{
		base.Start();
		secondCloseBtn.OnClick += onClose;
	}

}
}
