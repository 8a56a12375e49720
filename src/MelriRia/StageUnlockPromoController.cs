namespace MelriRia
{
	/// <summary>
	/// PROMO_SHOWN_STRING is the player-preferences value StageUnlock stores under a stage's
	/// unlocked key once the stage's unlock promotion was shown; the lobby compares it with its
	/// hidden string 894693, so it is that string's key.
	/// </summary>
	public class StageUnlockPromoController
	{
		public const string PROMO_SHOWN_STRING = "ue894693";
	}
}
