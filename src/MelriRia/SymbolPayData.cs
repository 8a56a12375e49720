/*
 * One pay-table row: a symbol, a value type and a pay array indexed by number of matches.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace MelriRia
{
	[Serializable]
	public class SymbolPayData
	{
		public OddsData.SYMBOLS symbolIdentifier;

		public int[] pay = new int[6];

		public PayTableValue.PayTableValueType valueType = PayTableValue.PayTableValueType.BET_MULTIPLIER;

		#region Constructors
		
		public SymbolPayData(OddsData.SYMBOLS symbolIdentifier, int[] pays, PayTableValue.PayTableValueType valueType)
		{
			this.symbolIdentifier = symbolIdentifier;
			// Stores the caller's array itself, so its length sets the valid match range and later
			// changes to that array show here.
			this.pay = pays;
			this.valueType = valueType;
		}


		public SymbolPayData(OddsData.SYMBOLS symbolIdentifier)
		{
			this.symbolIdentifier = symbolIdentifier;
		}
		#endregion
	}
}
