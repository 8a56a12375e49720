using UnityEngine;
using System;


/// <summary>
/// Auto spin button.
/// </summary>
public class AutoSpinButton : MonoBehaviour {
	public LocalisedText headText;
	public ParticleSystem AutoSpinParticles;
	public tk2dUIItem UIButton;
	public tk2dSprite sprite;
	public Action onPress;

    protected virtual void Start() {
        UIButton.OnUp += onPressed;
    }

    protected virtual void onPressed() {
        // Throws if onPress has no listener when the button is released.
        onPress();
    }

    public void setButtonPressedState(bool state)
    {
        // Switches between the ticked and unticked sprite, so the state shows whether auto spin is
        // on.
        if(state)
        {
            bool success = sprite.SetSprite("WhiteTick_Button_ON");
        }
        else
        {
            bool success = sprite.SetSprite("WhiteTick_Button");
        }
    }

    /// <summary>
    /// Sets the text on the button.
    /// </summary>
    /// <param name="text">Text to set.</param>
    public virtual void SetButtonText(string text)
	{
		headText.SetText(text);
	}

	/// <summary>
	/// Sets the particle state of the AutoSpinParticles.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> active.</param>
	public void SetParticleState(bool isActive)
	{
		// Stop lets already emitted particles finish instead of clearing them.
		if(isActive)
			AutoSpinParticles.Play();
		else
			AutoSpinParticles.Stop ();
	}
}
