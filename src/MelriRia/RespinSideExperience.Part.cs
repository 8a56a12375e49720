using System;

namespace MelriRia {
	public partial class RespinSideExperience {
		private int FindSymbolTypeOfNameFromSymbolData(string symbolName) {
			throw new NotImplementedException();
		}
	}
}
