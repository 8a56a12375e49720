namespace MelriRia
{
	/// <summary>
	/// PROMO_SHOWN_STRING is the player-preferences value StageUnlock stores under a stage's
	/// unlocked key once the stage's unlock promotion was shown.
	/// </summary>
	public class StageUnlockPromoController
	{
		public const string PROMO_SHOWN_STRING = "promo_shown";
	}
}
