/*
 * Forwards Clicked calls to the clicked callback, if one is set.
 */
using UnityEngine;

public class ClickButton : MonoBehaviour, IClickableButton
{
    public System.Action clicked;
    public void Clicked()
    {
        if (clicked != null)
            clicked();
    }
}
