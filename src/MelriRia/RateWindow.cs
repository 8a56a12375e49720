/*
 * Rating prompt whose two buttons report the player's choice to UniRate by message name and then
 * close the sibling Screen.
 */
using UnityEngine;

namespace MelriRia
{
[RequireComponent(typeof(Screen))]
public class RateWindow : MonoBehaviour {
	
	public tk2dUIItem closeBtn;
	public tk2dUIItem rateBtn;


	private Screen screen;
		
	private void OnDestroy()
	{
		closeBtn = null;
		rateBtn = null;
		screen = null;
	}	
	
	protected void Start () {
		screen = GetComponent<Screen>();
		
		closeBtn.OnClick += onClose;
		rateBtn.OnUp += onRate;
	}
	
	
	private void onRate()
	{
		// SendMessage calls the named method on the UniRate object's components.
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
		screen.Close();
	}
	
	
	protected void onClose()
	{
		UniRate.Instance.SendMessage("UniRateUserDeclinedPrompt");
		screen.Close();
	}
}
}
