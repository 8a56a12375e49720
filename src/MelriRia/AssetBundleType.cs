/*
 * Tags a bundle configuration as the lobby's or a machine's.
 */
namespace MelriRia
{
	public enum AssetBundleType
	{
		Lobby,
		Machine
	}
}
