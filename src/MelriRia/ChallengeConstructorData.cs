/*
 * Holds the definition of one challenge: id, title, info text, type, reward and reward type, plus
 * typed values parsed from a string-keyed parameter dictionary. The constructor reads only the
 * keys it knows and leaves defaults for absent ones. The static key strings also name the fields
 * that ChallengeManager reads back from saved JSON.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ChallengeConstructorData : IStageData
	{
		private eChallengeType _challengeType;

		private eChallengeRewardType _challengeRewardType;

		public string title;

		public string info;

		public string id;

		/// <summary>
		/// The constructor never sets this, so it stays 0 unless a caller assigns it;
		/// ChallengeManager copies it into the challenge's progress.
		/// </summary>
		public int accumulated;
		/// <summary>
		/// Filled from the SYMBOL_TO_COLLECT parameter and returned by SymbolToCollect.
		/// </summary>
		public OddsData.SYMBOLS symbolToCollect;

		private long _challengeReward;

		private long _relativeCheckpoint;

		private int _levelToUnclockChallenge;
		/// <summary>
		/// Filled from the TARGET parameter; 0 when the key is absent.
		/// </summary>
		public int target;

		private OddsData.SYMBOLS _symbolToCollect;

		private BIG_WIN_TYPE _bigWinType;
		// Sack/Diamond win type
		private SackWinType _sackWinType;

		/// <summary>
		/// These keys name both the constructor parameters and the saved JSON fields; ACCUMULATED
		/// is read only from saved JSON.
		/// </summary>
		public static string TARGET = "target";

		public static string SYMBOL_TO_COLLECT = "symbolToCollect";

		public static string ACCUMULATED = "accumulated";
		
		public int Accumulated
		{
			get
			{
				return this.accumulated;
			}
		}

		public eChallengeRewardType ChallengeRewardType
		{
			get
			{
				return this._challengeRewardType;
			}
		}
		
		public eChallengeType ChallengeType
		{
			get
			{
				return this._challengeType;
			}
		}
		
		public long ChallengeReward
		{
			get
			{
				return this._challengeReward;
			}
		}
		
		public int Target
		{
			get
			{
				return this.target;
			}
		}
		
		public OddsData.SYMBOLS SymbolToCollect
		{
			get
			{
				return this.symbolToCollect;
			}
		}
		
	

		public static string BIG_WIN_TYPE = "bigWinType";

		public BIG_WIN_TYPE BigWinType
		{
			get
			{
				return this._bigWinType;
			}
		}

		public static string SACK_WIN_TYPE = "sackWinType";

		public SackWinType SackWinType
		{
			get
			{
				return this._sackWinType;
			}
		}

		/// <summary>
		/// parameters must not be null, since each key lookup is made on it.
		/// </summary>
		public ChallengeConstructorData(string id, eChallengeType challengeType, eChallengeRewardType challengeRewardType, long challengeReward, string title, string info, Dictionary<string, string> parameters)
		{
			this.id = id;
			this.title = title;
			this.info = info;
			this._challengeType = challengeType;
			this._challengeReward = challengeReward;
			this._challengeRewardType = challengeRewardType;
			// SYMBOL_TO_COLLECT
			if (parameters.ContainsKey(ChallengeConstructorData.SYMBOL_TO_COLLECT))
			{
				int symbolNum;
				// A value that does not parse leaves symbolNum at 0, so the symbol becomes the
				// enum member with value 0. The cast does not check range, so "7" gives (SYMBOLS)7
				// whether or not it is defined.
				int.TryParse(parameters[ChallengeConstructorData.SYMBOL_TO_COLLECT], out symbolNum);
				this.symbolToCollect = (OddsData.SYMBOLS)symbolNum;
			}
			// TARGET
			if (parameters.ContainsKey(ChallengeConstructorData.TARGET))
			{
				// Parsing straight into the field means a bad value sets target to 0, not just
				// leaving it unchanged.
				int.TryParse(parameters[ChallengeConstructorData.TARGET], out this.target);
			}
			// BIG_WIN_TYPE
			if (parameters.ContainsKey(ChallengeConstructorData.BIG_WIN_TYPE))
			{
				int bigWinType;
				int.TryParse(parameters[ChallengeConstructorData.BIG_WIN_TYPE], out bigWinType);
				// Same parse rule as the symbol: a bad value gives tier 0, and the cast does not
				// check the range.
				this._bigWinType = (BIG_WIN_TYPE)bigWinType;
			}
			// SACK_WIN_TYPE
			if (parameters.ContainsKey(ChallengeConstructorData.SACK_WIN_TYPE))
			{
				int sackWinType;
				int.TryParse(parameters[ChallengeConstructorData.SACK_WIN_TYPE], out sackWinType);
				this._sackWinType = (SackWinType)sackWinType;
			}
		}
		
		public eStageDataType getStageDataType()
		{
			return eStageDataType.CHALLENGE_DATA;
		}
	}
}
