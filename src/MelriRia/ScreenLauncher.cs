/*
 * Opens a Screen on request from either a prefab name with a request tag, loaded through
 * ResourceManager at launch time, or a prefab given directly. Launch marks the launcher as
 * launched, instantiates the prefab and passes its Screen component to the setup action. It then
 * attaches the caller's onClose to the screen's onClose event.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class ScreenLauncher
	{
		private string m_prefabName;
		private string m_resourceRequestTag;
		private Action<Screen> m_setupAction;
		/// <summary>
		/// When set, this prefab is used and the name and tag are ignored.
		/// </summary>
		private GameObject m_prefab;
		private bool m_wasLaunched;

		public ScreenLauncher (string prefabName, string resourceRequestTag, Action<Screen> setupAction)
		{
			this.wasLaunched = false;
			m_prefabName = prefabName;
			m_resourceRequestTag = resourceRequestTag;
			m_setupAction = setupAction;
		}

		public ScreenLauncher (GameObject prefab, Action<Screen> setupAction)
		{
			this.wasLaunched = false;
			m_setupAction = setupAction;
			m_prefab = prefab;
		}
		
		public bool wasLaunched {
			get {
				return this.m_wasLaunched;
			}
			private set {
				m_wasLaunched = value;
			}
		}
		
		public void Launch(Action onClose){
			// Set before loading and instantiating, so it reads true even if those steps throw.
			wasLaunched = true;
			GameObject prefabToUse = null;
			if (m_prefab == null){
				prefabToUse = ResourceManager.sharedManager.LoadPrefab(m_prefabName, m_resourceRequestTag);
			}else{
				prefabToUse = m_prefab;
			}
			GameObject screenObject = (GameObject)GameObject.Instantiate(prefabToUse);
			Screen screen = screenObject.GetComponent<Screen>();
			m_setupAction(screen);
			// Setup runs before the close handler is attached. The closing Screen is not passed on
			// to onClose.
			screen.onClose += delegate(Screen returnScreen){
				onClose();
			};

		}
	}
}
