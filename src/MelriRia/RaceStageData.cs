/*
 * Stage data of type RACE_DATA that only carries the RaceManager it was constructed with.
 */
namespace MelriRia
{
	public class RaceStageData : IStageData
	{
		public RaceStageData(RaceManager raceManagerInstance){
			raceManager =raceManagerInstance;
		}
		public eStageDataType getStageDataType ()
		{
			return eStageDataType.RACE_DATA;
		}
		
		public RaceManager raceManager {
			get;
			private set;
		}
	}
}
