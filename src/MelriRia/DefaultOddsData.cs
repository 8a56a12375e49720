/*
 * Builds the per-reel symbol odds (one OddsData per reel) that a machine spins with. Each public
 * entry point first copies settings.MACHINE_TAG into the shared static mcode, then either hands
 * off to getOddsForSymbolTable with a configured table or falls back to the private
 * getDefaultOdds. That method picks one hard-coded builder from the table type and machine flags.
 * Each builder appends five OddsData entries to the list it is given. Only getNonSkippedSpinOdds
 * reads mcode, so mcode must be set before it runs.
 */
using System.Collections.Generic;

using UnityEngine;


namespace MelriRia
{
    public static partial class DefaultOddsData
    {
		/// <summary>
		/// Shared state between the entry points and getNonSkippedSpinOdds, which uses it to look
		/// up the machine definition. It holds whichever machine was built last, so every public
		/// entry point reassigns it before any builder runs.
		/// </summary>
		private static string mcode;
	
        /// <summary>
        /// A configured symbol table takes priority whenever useSymbolOddsTable is set. Otherwise
        /// the hard-coded defaults are chosen from the machine's table type, sticky and tall wilds,
        /// bonus, jackpot, type and height settings.
        /// </summary>
        public static OddsTypeData getDefaultOdds(MachineSettings settings)
        {
            mcode = settings.MACHINE_TAG;

            if(settings.symbolOddsTable.useSymbolOddsTable)
            {
                return  getOddsForSymbolTable(settings, settings.symbolOddsTable);
            }

            return getDefaultOdds(settings.MACHINE_TABLE_TYPE, settings.ENABLE_STICKY_WILDS, settings.data.bonusConfiguration.hasBonus, settings.MACHINE_TYPE, settings.HEIGHT_CONFIGURATION, settings.IsTallWilds(), settings.data.jackpotConfiguration.hasJackpot, settings.MACHINE_TAG, settings.data.flyingSackOdds);
        }

		/// <summary>
		/// Unlike getDefaultOdds, this checks no enable flag and always builds from
		/// freeSpinSymbolOddsTable.
		/// </summary>
		public static OddsTypeData getFreeSpinOdds(MachineSettings settings)
		{
			mcode = settings.MACHINE_TAG;

            return getOddsForSymbolTable(settings, settings.freeSpinSymbolOddsTable);

		}

        /// <summary>
        /// Scans symbolOddsTables in order, and the first entry whose identifier matches wins, so
        /// later duplicates are never reached. A null array or no match logs an error and returns
        /// null, so callers must handle a null result.
        /// </summary>
        public static OddsTypeData getOddsByIdentifier(MachineSettings settings, string identifier)
        {
            mcode = settings.MACHINE_TAG;

            if(settings.symbolOddsTables != null)
            {
                for (int i = 0; i < settings.symbolOddsTables.Length; i++)
                {
                    if(settings.symbolOddsTables[i].symbolOddsIdentifier == identifier)
                    {
                        return getOddsForSymbolTable(settings, settings.symbolOddsTables[i]);
                    }
                }
            }

            LogManager.instance.LogError("No odds for identifier: " + identifier);
            return null;

        }

        /// <summary>
        /// Starts from a fresh OddsTypeData, so its Odds list is empty and the builder's five
        /// entries land at indexes 0 to 4. For example, TABLE_4X5 with CASCADE always gets the
        /// Lamborghini set. A non-cascade machine with stacked symbols gets the big sticky set,
        /// even if it also has tall wilds.
        /// </summary>
        private static OddsTypeData getDefaultOdds(MachineTableType tableType, bool hasStickyWilds, bool hasBonus, MachineType machineType, HeightConfiguration heightConfiguration, bool isTallWilds, bool hasJackpot, string mCode, IFlyingSackOdds sackOdds)
		{
			OddsTypeData odds = new OddsTypeData (sackOdds);
			mcode = mCode;

			switch (tableType)
			{
				// Any table type not listed below falls here. Placing default first does not
				// change which case matches.
				default: getNonSkippedSpinOdds(odds.Odds, hasJackpot); break;
				case MachineTableType.TABLE_3X5:
					if(hasStickyWilds) 	getStickyOdds (odds.Odds, hasJackpot);
					else getNonSkippedSpinOdds(odds.Odds, hasJackpot);
					break;
				case MachineTableType.TABLE_3X3:
					if(hasBonus)  		getNormalOdds(odds.Odds, hasJackpot);
					else getLuckColorBarsOdds (odds.Odds, hasJackpot); 
					break;
				case MachineTableType.TABLE_1X3: 
					if(machineType == MachineType.CLASSIC) getRHPOdds(odds.Odds, hasJackpot);
					else getNonSkippedSpinOdds(odds.Odds, hasJackpot);
					break;
				case MachineTableType.TABLE_4X5:
					// Order matters: the CASCADE test wins over stacked symbols, which wins over
					// tall wilds.
					if(machineType == MachineType.CASCADE) getLamborghiniOdds(odds.Odds, hasJackpot);
					else if(heightConfiguration.isStackedSymbols())
					{
						getBigStickyOdds (odds.Odds, hasJackpot);
					}
					else if(isTallWilds) 	getStickyOdds (odds.Odds, hasJackpot);
					else getNonSkippedSpinOdds(odds.Odds, hasJackpot);
					break;
				case MachineTableType.TABLE_4X4X4X3X2:
					if(isTallWilds) getMakeItRainOdds (odds.Odds, hasJackpot);
					else getNonSkippedSpinOdds(odds.Odds, hasJackpot);
					break;
                case MachineTableType.TABLE_3X4X4X4X3:
                    getGiantChestOdds(odds.Odds, hasJackpot);
                    break;
			}

			return odds;
		}

		/// <summary>
		/// The only builder whose values depend on mcode. Machines defined as DEFINITION_3_2_1_SACK
		/// get a different set per reel, and all others get five identical entries.
		/// </summary>
		private static void getNonSkippedSpinOdds(List<OddsData> odds, bool hasJackpot)
		{
			if(MachineDefiner.getMachineDefinition (mcode).Equals (eMachineDefinition.DEFINITION_3_2_1_SACK))
			{
				for (int i=0; i<5; i++)
				{
					OddsData oddsData = new OddsData ();

					// Each branch sets the reel at that index. For example, WILD is 8 on reel 0,
					// 13 on reels 1, 3 and 4, and 10 on reel 2. NORMAL_1 rises from 5 on reel 2 to
					// 50 on reel 4.
					if (i == 0)
					{
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	15);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		22);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		30);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		100);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		110);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			8);
					}
					else if(i == 1)
					{
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		20);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		100);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		110);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			13);
					}
					else if(i == 2)
					{
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	5);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		7);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		30);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		90);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		130);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			10);
					}
					else if(i == 3)
					{
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	15);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		22);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		8);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		10);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		100);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		110);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			13);
					}
					else if(i == 4)
					{
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		22);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		30);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		50);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		40);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		100);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		110);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		23);
						oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			13);
					}

					// JACKPOT is always written, as 0 when there is no jackpot, so every entry
					// carries an explicit jackpot value.
					if(hasJackpot)
						oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	5);
					else
						oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

					odds.Add (oddsData);


				}
			}
			else
			{
				// Every one of the five entries gets the same values.
				for (int i=0; i<5; i++) 
				{
					OddsData oddsData = new OddsData ();
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	30);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 	30);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 	30);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 	53);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 	60);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 	60);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 	65);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 	80);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 	15);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 	15);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 		16);

					if(hasJackpot)
						oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	5);
					else
						oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

					odds.Add(oddsData);
				}
			}
		}

		/// <summary>
		/// Used for 3x3 machines with a bonus, and gives five identical entries.
		/// </summary>
		private static void getNormalOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	10);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		15);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		20);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		43);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		80);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		80);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		100);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		120);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		50);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		50);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			30);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	5);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

				odds.Add(oddsData);
			}
		}	

		/// <summary>
		/// Used for 3x3 machines without a bonus. It is the only builder here that sets NORMAL_9,
		/// and it sets BONUS explicitly to 0.
		/// </summary>
		private static void getLuckColorBarsOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
                OddsData oddsData = new OddsData();

                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 73);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 82);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 85);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 85);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 85);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 90);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 95);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 100);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_9, 110);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 21);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 25);

				if (hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 5);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);

                odds.Add(oddsData);
			}
		}

		/// <summary>
		/// Used for cascade 4x5 machines. Its jackpot value is 3 instead of the 5 used by most
		/// other builders.
		/// </summary>
		private static void getLamborghiniOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();

				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 20);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 		20);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 		25);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 		40);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 		60);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 		60);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 		65);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 		85);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 		13);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 		13);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 			12);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	3);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

				odds.Add(oddsData);
			}
		}
	
		/// <summary>
		/// Reels 0 and 1 get much higher NORMAL_1 to NORMAL_3 values (70, 80, 130) than reels 2 to
		/// 4 (15, 15, 20). All other symbols match on every reel.
		/// </summary>
		private static void getBigStickyOdds(List<OddsData> badds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();

				if(i >= 2)
				{
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 15);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 15);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 20);
				}
				else
				{
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 70);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 80);
					oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 130);
				}

				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 60);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 63);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 80);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 90);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 120);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 40);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 40);
				oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 25);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 5);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);

				badds.Add(oddsData);
			}
		}

		/// <summary>
		/// Five identical entries, shared by 3x5 sticky-wild machines and tall-wild 4x5 machines.
		/// </summary>
		private static void getStickyOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();

				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_1, 25);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_2, 25);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_3, 30);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_4, 53);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_5, 60);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_6, 60);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_7, 65);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_8, 85);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.BONUS, 15);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.SCATTER, 	15);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.WILD, 		13);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	5);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

				odds.Add(oddsData);
			}
		}

		/// <summary>
		/// Every reel first gets WILD 8. The fourth and fifth entries are then set to WILD 0 after
		/// the loop.
		/// </summary>
		private static void getMakeItRainOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();

				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_1, 25);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_2, 25);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_3, 30);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_4, 53);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_5, 70);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_6, 90);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_7, 80);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_8, 30);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.BONUS, 		16);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.SCATTER, 	15);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.WILD, 		8);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	5);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

				odds.Add(oddsData);
			}

			// Indexes 3 and 4 are this call's fourth and fifth entries only because the list
			// arrives empty from getDefaultOdds. On a non-empty list these writes would hit
			// earlier entries.
			odds [3].setOddForSymbol (OddsData.SYMBOLS.WILD, 	0);
			odds [4].setOddForSymbol (OddsData.SYMBOLS.WILD, 	0);
		}

        /// <summary>
        /// Used for every TABLE_3X4X4X4X3 machine, with no flag check.
        /// </summary>
        private static void getGiantChestOdds(List<OddsData> odds, bool hasJackpot)
        {
            for (int i = 0; i < 5; i++)
            {
                OddsData oddsData = new OddsData();

                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, 	18);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, 42);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, 100);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, 110);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, 60);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, 60);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, 65);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, 80);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 16);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 16);
                oddsData.setOddForSymbol(OddsData.SYMBOLS.WILD, 14);
                // The jackpot weight is 5 when the machine has a jackpot, otherwise 0.
                oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, hasJackpot ? 5 : 0);

                // Only reel index 1 gets the extra setOddsForSymbol call for NORMAL_1 with
                // LanguageConstants.META_REEL and 7. This comes on top of its NORMAL_1 value of
                // 18.
                if (i == 1)
                {
                    oddsData.setOddsForSymbol(OddsData.SYMBOLS.NORMAL_1, LanguageConstants.META_REEL, 7);
                }

                odds.Add(oddsData);
            }
        }

		/// <summary>
		/// Used for classic 1x3 machines. It sets only NORMAL_1 to NORMAL_5, WILD and JACKPOT, and
		/// does not touch SCATTER or BONUS. Its jackpot value is 1 when present.
		/// </summary>
		private static void getRHPOdds(List<OddsData> odds, bool hasJackpot)
		{
			for (int i=0; i<5; i++) 
			{
				OddsData oddsData = new OddsData ();

				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_1, 1);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_2, 5);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_3, 40);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_4, 80);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.NORMAL_5, 120);
				oddsData.setOddForSymbol (OddsData.SYMBOLS.WILD, 		3);

				if(hasJackpot) oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	1);
				else oddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 	0);

				odds.Add(oddsData);
			}
		}
    }
}
