/*
 * Instructions popup showing the symbol being collected; either button closes its Screen and then
 * calls OnClose, which SymbolSideBarComponent uses to re-enable its instructions button.
 */
using UnityEngine;
using System;
using DG.Tweening;
using tk2dRuntime.TileMap;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class SymbolSideBarInstructionScreen : MonoBehaviour
    {
    	public tk2dSprite sprite;
    	private Screen screen;
    	public tk2dUIItem button;
        public tk2dUIItem closeButton;
        public System.Action OnClose;

        private void Start()
        {
            button.OnClick += onClose;
            if (closeButton != null)
            {
                closeButton.OnClick += onClose;
            }
            // RequireComponent guarantees the Screen component exists.
            screen = GetComponent<Screen>();
        }

        private void onClose()
        {
            screen.Close();
            if (OnClose != null)
            {
                OnClose();
            }
        }
    	
    	public void setSprite(int spriteID)
    	{
    		// The sprite is optional; without it the id is ignored.
    		if(sprite != null)
    		{
    			sprite.SetSprite(spriteID);
    		}
    	}
    }
}
