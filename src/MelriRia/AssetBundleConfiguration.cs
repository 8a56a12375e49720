using System;

namespace MelriRia
{
	/// <summary>
	/// How a stage is loaded: from a scene or from its prefab, and the version of its asset bundle
	/// (0 means it ships with the app).
	/// </summary>
	[Serializable]
	public class AssetBundleConfiguration
	{
		public string name;
		public bool loadFromScene;
		public int version;
		public AssetBundleType assetBundleType;

		public int getVersion()
		{
			return version;
		}
	}
}
