/*
 * Maps a machine tag string to an eMachineDefinition through groups of tags, returning DEFAULT
 * when no group holds the tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MachineDefiner
{
	public static List<string> threeTwoOneMachines = new List<string> { "58-macenglishkentuckyada_mv" };

	public static Dictionary<List<string>, eMachineDefinition> machineGroupToMachineDefinitionDictionary = new Dictionary<List<string>, eMachineDefinition>
	{
		{
			threeTwoOneMachines,
			eMachineDefinition.DEFINITION_3_2_1_SACK
		}
	};

	/// <summary>
	/// Scans every group in order; the first list containing the exact tag decides the result,
	/// because list keys compare by reference.
	/// </summary>
	public static eMachineDefinition getMachineDefinition(string machineTag)
	{
		foreach (KeyValuePair<List<string>, eMachineDefinition> keyValuePair in machineGroupToMachineDefinitionDictionary)
		{
			if (keyValuePair.Key.Contains(machineTag))
			{
				return keyValuePair.Value;
			}
		}
		return eMachineDefinition.DEFAULT;
	}
}
