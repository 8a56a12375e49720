using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public static class Glb
{
	public const string ASGMZ_PHARAOH_SPIN_GLOBAL = "ASGMZ_PHARAOH_SPIN_GLOBAL";
	public const string CPLSS_LINKITUP_SPIN_GLOBAL = "CPLSS_LINKITUP_SPIN_GLOBAL";
	public const string SGMAZTECA_SPIN_GLOBAL = "SGMAZTECA_SPIN_GLOBAL";
}
