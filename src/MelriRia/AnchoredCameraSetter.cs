using UnityEngine;
using System.Collections.Generic;

namespace MelriRia {
/// <summary>
/// Anchored camera setter.
/// </summary>
public class AnchoredCameraSetter : MonoBehaviour
{
	/// <summary>
	/// The camera anchors to set.
	/// </summary>
	public List<tk2dCameraAnchor> cameraAnchorsToSet = new List<tk2dCameraAnchor>();

	/// <summary>
	/// Sets the camera of all the anchors.
	/// </summary>
	/// <param name="camera">Camera.</param>
	public void SetCamera(Camera camera)
	{
		// Each anchor is forced to recompute its position at once so it matches the new camera
		// without waiting for its own update.
		foreach (tk2dCameraAnchor anchor in cameraAnchorsToSet)
		{
			anchor.AnchorCamera = camera;
			anchor.ForceUpdateTransform ();
		}
	}
}

}
