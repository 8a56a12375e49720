/// <summary>
/// The tags of the three constant-reel machines that also have free-spin strips (see
/// ConstantReelsDefinitions.hasFreeSpinsReel). A machine's settings must carry the same tag.
/// </summary>
public static class Glb
{
	public const string ASGMZ_PHARAOH_SPIN_GLOBAL = "ASGMZ_PHARAOH_SPIN_GLOBAL";
	public const string CPLSS_LINKITUP_SPIN_GLOBAL = "CPLSS_LINKITUP_SPIN_GLOBAL";
	public const string SGMAZTECA_SPIN_GLOBAL = "SGMAZTECA_SPIN_GLOBAL";
}
