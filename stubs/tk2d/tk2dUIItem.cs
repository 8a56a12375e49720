// Stand-in for 2D Toolkit (tk2d): tk2dUIItem, a tappable item that raises its events on a tap.
using System;
using UnityEngine;

/// <summary>
/// A button. There is no touch input: a tap is SimulateClick (the host's `tap NAME` and the game's
/// own AIPlayer both use it), which raises the press, release and click events in that order.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;

    /// <summary>
    /// A full tap: OnDown, OnUp, OnClick, OnClickUIItem. Does nothing while the item is disabled
    /// or its GameObject is inactive in the hierarchy. As in the engine's frame, a handler that
    /// throws is logged and the tap goes on.
    /// </summary>
    public void SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        Raise(OnDown);
        Raise(OnUp);
        Raise(OnClick);
        Raise(() => { if (OnClickUIItem != null) OnClickUIItem(this); });
    }

    static void Raise(Action handler)
    {
        try { if (handler != null) handler(); }
        catch (Exception e) { EngineHost.Report(e); }
    }
}
