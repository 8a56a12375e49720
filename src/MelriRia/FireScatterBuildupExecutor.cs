/*
 * Traces a fire line around a reel's viewport for a scatter buildup using the LineDrawer, which
 * setLineDrawer must supply before either method is called.
 */
using UnityEngine;

namespace MelriRia
{
	public class FireScatterBuildupExecutor : MonoBehaviour, IScatterBuildupExecutor {

		private LineDrawer m_LineDrawer;

		public void StopPreviousBuildups(){
			m_LineDrawer.stopSquareAnimation();
		}

		public void StartScatterBuildup(Reel reel,int scatterStage, float duration){
			Bounds reelBounds = reel.getViewportBounds();
			Vector3 center = reelBounds.center;
			Vector3 extents = reelBounds.extents;
			// Corners lie on the viewport edges, 5 units lower in z than its centre. They are
			// passed bottom-left, top-left, top-right, bottom-right with stroke 1 and no reset.
			Vector3 topLeft = new Vector3(center.x - extents.x, center.y + extents.y, center.z - 5);
			Vector3 topRight = new Vector3(center.x + extents.x, center.y + extents.y, center.z - 5);
			Vector3 bottomRight = new Vector3(center.x + extents.x, center.y - extents.y, center.z - 5);
			Vector3 bottomLeft = new Vector3(center.x - extents.x, center.y - extents.y, center.z - 5);
			int strokeWith = 1;
			bool reset =false;
			m_LineDrawer.startSquareAnimation (bottomLeft, topLeft, topRight, bottomRight, duration, strokeWith, reset, FireLineDrawEvent.FIRE_LINE_DRAW_SCATTER_BUILDUP);

		}

		public void setLineDrawer(LineDrawer m_LineDrawer){
			this.m_LineDrawer = m_LineDrawer;
		}
	}
}
