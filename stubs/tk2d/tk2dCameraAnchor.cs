// Stand-in for 2D Toolkit (tk2d): tk2dCameraAnchor, pins an object to a screen corner.
using UnityEngine;

/// <summary>
/// Holds the camera it anchors to. Nothing is drawn and the screen has no real edges, so the
/// anchor keeps its object where the view put it: ForceUpdateTransform changes nothing.
/// </summary>
public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField] Camera anchorCamera;

    public Camera AnchorCamera { get { return anchorCamera; } set { anchorCamera = value; } }

    public void ForceUpdateTransform() { }
}
