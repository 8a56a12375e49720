namespace MelriRia
{
	/// <summary>
	/// Promotion types known by name: EMAIL_PROMOTION is the type of the e-mail promotion
	/// (EmailPromotionData, EmailPromotionScreen, AdManager).
	/// </summary>
	public class PromotionManager
	{
		public const string EMAIL_PROMOTION = "email";
	}
}
