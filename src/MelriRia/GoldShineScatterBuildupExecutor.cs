/*
 * Places a gold frame at the centre of a reel's viewport for each buildup call and fades it with
 * FadeUUShader. StartScatterBuildup remembers the newest frame and its renderer.
 * StopPreviousBuildups uses them to fade that frame with a second tween and destroy it after 1
 * second.
 */
using UnityEngine;

namespace MelriRia
{
	public class GoldShineScatterBuildupExecutor : MonoBehaviour, IScatterBuildupExecutor {
		
		private LineDrawer m_LineDrawer;
		private SpriteRenderer m_goldFrameObjectPrefab;
		public GameObject goldFrameObjectPrefab;
		private GameObject m_currentGoldbreadObject;
		private SpriteRenderer m_currentGoldbreadSpriteRenderer;
		private GameObject m_currentFadeOutObject;
		
		public void StopPreviousBuildups(){
			// The fields are not cleared here, so a second call before another start targets the
			// same frame again.
			if (m_currentFadeOutObject != null) {
				GoTween previousGoldFrameFadeOut = m_goldFrameObjectPrefab.FadeUUShader(0.75f, 0f);
				Go.addTween(previousGoldFrameFadeOut);
				Destroy(m_currentFadeOutObject,1);
			}
		}
		
		public void StartScatterBuildup(Reel reel,int scatterStage, float duration){
			Bounds reelBounds = reel.getViewportBounds();
			Vector3 center = reelBounds.center;
			// goldFrameObjectPrefab must be assigned in the inspector.
			m_currentGoldbreadObject = Instantiate(this.goldFrameObjectPrefab);
			m_currentGoldbreadObject.transform.position = center;
			m_currentGoldbreadSpriteRenderer = m_currentGoldbreadObject.GetComponent<SpriteRenderer>();
			GoTween goldTween = m_currentGoldbreadSpriteRenderer.FadeUUShader(0.2f, 1);
			Go.addTween(goldTween);
			m_currentFadeOutObject = m_currentGoldbreadObject;
			// Despite its name, this field holds the renderer of the frame just created, which
			// StopPreviousBuildups fades.
			m_goldFrameObjectPrefab = m_currentGoldbreadSpriteRenderer;	
		}
		
		public void setLineDrawer(LineDrawer m_LineDrawer){
			this.m_LineDrawer = m_LineDrawer;
		}
	}
}
