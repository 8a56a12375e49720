using UnityEngine;
using MelriRia;

/// <summary>
/// A label that shows a localised text, such as the head text of the AutoSpinButton or the
/// machine GUI's "more games" label: the text goes to the text component on the same object.
/// </summary>
public class LocalisedText : MonoBehaviour, ILocalisedText
{
	public void SetText(string text)
	{
		((ITextComponent)GetComponent(typeof(ITextComponent))).text = text;
	}
}
