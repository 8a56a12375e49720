using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// What a stage needs: the level and balance that unlock it and the asset bundles it loads from.
	/// </summary>
	[Serializable]
	public class StageRequirements
	{
		public string stageName;
		public int requiredLevel;
		public long requiredBalance;
		public List<string> requiredAssetBundles = new List<string>();

		public List<string> getRequiredAssetBundles()
		{
			return requiredAssetBundles;
		}
	}
}
