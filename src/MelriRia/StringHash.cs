namespace MelriRia
{
	/// <summary>
	/// Names of side-experience prefabs loaded by name, and an error message logged by the
	/// symbol-swapping displayer.
	/// </summary>
	public static class StringHash
	{
		public static class User
		{
			public static class Errors
			{
				public const string expected_side_exp_win = "expected a side experience win";
			}

			public const string resources_prefabs_machineextraslotelements_sidexperiencesanimators_symbolsrewardfreespinswinanimator = "SymbolsRewardFreeSpinsWinAnimator";
			public const string resources_prefabs_machineextraslotelements_symbolswapping_symbolswappinganimationcontroller = "SymbolSwappingAnimationController";
		}
	}
}
