namespace MelriRia
{
	/// <summary>
	/// A machine's pay-table info screen (BonanzaSlotsInfoScreen), filled with the symbols' sprites
	/// and pay values.
	/// </summary>
	public interface IInfoScreen
	{
		void setPayValues(IPayTable paytable);
		void setSymbolSprites(tk2dSpriteCollectionData collection);
	}
}
