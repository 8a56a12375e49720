// Stand-in for 2D Toolkit (tk2d): tk2dUIBaseItemControl, the base of the controls driven by a tk2dUIItem.
using UnityEngine;

/// <summary>A control driven by the tk2dUIItem in uiItem (by default the one on its own GameObject).</summary>
public abstract class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;

    protected tk2dUIItem Item
    {
        get
        {
            if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
            return uiItem;
        }
    }
}
