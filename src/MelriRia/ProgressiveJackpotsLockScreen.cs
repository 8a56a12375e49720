/*
 * Shows the level that unlocks a jackpot and closes the sibling Screen on its close button.
 * SetLevelToUnlock needs the text component that Awake caches.
 */
using UnityEngine;

namespace MelriRia
{
[RequireComponent(typeof(Screen))]
public class ProgressiveJackpotsLockScreen : MonoBehaviour {

	private Screen screen;
	public GameObject closeButton;
	
	public GameObject textObject;
	private ITextComponent text;
	
	private void Awake () {
	
		screen = GetComponent<Screen>();
		tk2dUIItem TK_closeButton = closeButton.GetComponent<tk2dUIItem>();
		TK_closeButton.OnClick += HandleOnClick;
		
		text = (ITextComponent)textObject.GetComponent(typeof(ITextComponent));
	}		

	public void SetLevelToUnlock(int level)
	{
		text.text = "This is unlocked at level " + level + "!!!";
	}
	
	private void HandleOnClick()
	{
		screen.Close(() => {});
	}	
}
}
