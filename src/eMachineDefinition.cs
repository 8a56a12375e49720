using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public enum eMachineDefinition
{
	DEFAULT,
	DEFINITION_3_2_1_SACK
}
