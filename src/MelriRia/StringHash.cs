using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class StringHash
	{
		public static class User
		{
			public static class Errors
			{
				public const string expected_side_exp_win = "expected a side experience win";
			}

			public const string resources_prefabs_machineextraslotelements_sidexperiencesanimators_symbolsrewardfreespinswinanimator = "resources_prefabs_machineextraslotelements_sidexperiencesanimators_symbolsrewardfreespinswinanimator";
			public const string resources_prefabs_machineextraslotelements_symbolswapping_symbolswappinganimationcontroller = "resources_prefabs_machineextraslotelements_symbolswapping_symbolswappinganimationcontroller";
		}
	}
}
