/*
 * Holds on-reels-wild data for a symbol: a free-spin flag set in the constructor, plus a settable
 * reel and symbol. type is fixed to ON_REELS_WILD, which OnReelsWildReelSystem checks before it
 * casts.
 */
namespace MelriRia
{
	public class OnReelsWildSymbolData : ISideExperienceSymbolData
	{
		private bool _isInFreeSpin;
		Symbol _symbol;
		Reel _reel;

		public OnReelsWildSymbolData(bool isInFreeSpin)
		{
			_isInFreeSpin = isInFreeSpin;
		}

		public Reel Reel
		{
			get { return _reel; }
			set { _reel = value; }
		}

		public bool IsInFreeSpin
		{
			get { return _isInFreeSpin; }
			set { _isInFreeSpin = value; }
		}

		public Symbol Symbol
		{
			get { return _symbol; }
			set { _symbol = value; }
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.ON_REELS_WILD; }
		}
	}
}
