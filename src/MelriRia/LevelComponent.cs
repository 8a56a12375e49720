/*
 * Static helpers turn settings from AppSettingsManager.Instance into leveling rules: the score
 * needed to pass a level, the reward for reaching one, and which bets a level or a premium balance
 * unlocks. Bet lookups walk CompleteBetUnlockSortedDictionary in its stored order, reading each
 * pair's Key as a level and its Value as a bet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class LevelComponent : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public static bool shouldLevelUp(IPlayer player){
			// Compares against the score needed for the player's current level, and an equal score
			// counts as enough.
			double whenToUp = LevelComponent.getLevelUpNeededScore(player.getLevel());
			long currentScore = player.getScore();
			return (whenToUp <= currentScore);
		}

		public static double getLevelUpNeededScore(int currentLevel){
			int baseFactor = AppSettingsManager.Instance.LevelUpBaseNeededScoreFactor;
			int multiplier = AppSettingsManager.Instance.MultiplierOfBaseScoreFactorForLeveling;
			int pow = AppSettingsManager.Instance.LevelUpNeededScorePow;
			// The needed score is multiplier times (base·L^pow − base·(L−1)^pow), e.g. base 10,
			// pow 2, multiplier 3 and level 4 give (160 − 90) · 3 = 210.
			double currentLevelPower = baseFactor*Math.Pow((double)currentLevel, pow);
			double previousLevelPower = baseFactor*Math.Pow((double)(currentLevel-1), pow);
			double difference = (currentLevelPower - previousLevelPower);
			return difference*multiplier;
		}

		public static long getLevelUpBonus(int level){
			// Below level 15 the reward grows linearly; from 15 on it is the needed score over the
			// divider, floored to a multiple of 50, e.g. 1234 / 4 = 308.5 becomes 300.
			if(level < 15){
				return AppSettingsManager.Instance.LevelUpBaseReward + AppSettingsManager.Instance.LevelUpRewardRise * level;
			}
			else{
				int divider = AppSettingsManager.Instance.LevelUpRewardDivider;
				double fractionBonus = LevelComponent.getLevelUpNeededScore(level)/divider;
				long fractionBonusNoDecimals = Convert.ToInt64(Math.Floor(fractionBonus/50)*50);
				return fractionBonusNoDecimals;
			}
		}

		public static int getMaxBetForLevel(int level){
			List<int> bets = LevelComponent.getBetsUnlockedForLevel(level);
			// The list is sorted ascending, so its last item is the largest bet; with no unlocked
			// bets the index would be -1.
			return bets[bets.Count - 1];
		}

		public static int getMaxBetIndexForLevel(int level){
			List<int> bets = LevelComponent.getBetsUnlockedForLevel(level);
			
			return bets.Count - 1;
		}
		
		public static bool hasBetUnlock(int level){
			var unlockSortedDict = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
			// FindLast yields the default pair when no entry has this level, so a default result
			// means this level unlocks no bet.
			KeyValuePair<int, int> nextKvp = unlockSortedDict.FindLast(x=> x.Key == level);
			return !nextKvp.Equals(default(KeyValuePair<int, int>));
		}

		public static int getLevelNeededForBet(int bet){
			var unlockSortedDict = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
			
			foreach(var kvp in unlockSortedDict){
				if(kvp.Value == bet){
					return kvp.Key;
				}
			}
			// A bet with no entry falls back to level 1.
			return 1;
		}
		
		public static List<int> getBetsUnlockedForLevel(int level){
			return LevelComponent.getBetsUnlockedForLevel(level, 0);
		}
		
		public static List<int> getBetsUnlockedForLevel(int level, int minBet){
			var unlockSortedDict = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
			
			List<int> betsUnlocked = new List<int>();
			
			foreach(var bet in unlockSortedDict){
				// Stops at the first pair that is both above the level and above minBet; a
				// higher-level pair whose bet is at most minBet is still added.
				if(bet.Key > level && bet.Value > minBet){
					break;
				}
				else{
					betsUnlocked.Add(bet.Value);
				}
			}
			betsUnlocked.Sort();
			return betsUnlocked;
		}
		
		public static List<int> getBetsUnlockedForPremiumBalance(long balance, int minBet = 0){
			List<int> premiumCompleteBetList = AppSettingsManager.Instance.CompletePremiumBetList;
			
			List<int> betsUnlocked = new List<int>();
			foreach(int bet in premiumCompleteBetList){
				// The loop stops at the first bet that exceeds the balance and also exceeds minBet.
				if((bet > balance) && bet > minBet){
					break;
				}
				else{
					betsUnlocked.Add(bet);
				}
			}
			betsUnlocked.Sort();

			return betsUnlocked;
		}
		
		public static int getLevelByIndex(int indexToFind){
			int lvl = 0;
			var unlockSortedDict = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;

			for(int i=0;i<unlockSortedDict.Count;i++){
				if(indexToFind==i){
					// Gives the level at that position, or 0 when the index is outside the list.
					lvl = unlockSortedDict[i].Key;
					break;
				}
			}
			
			return lvl;
		}

		public static int getMinimumIndexbyAmount(int i_amount){
			int index = 0;
			var unlockSortedDict = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;

			for(int i=0;i<unlockSortedDict.Count;i++){
				int amount = unlockSortedDict[i].Value;
				// Takes the first index whose bet reaches the amount, and 0 when none does.
				if((amount)>=i_amount){
					index=i;
					break;
				}
			}

			return index;
		}
	}
}
