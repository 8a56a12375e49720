namespace MelriRia
{
	/// <summary>
	/// The stage data of the running machine instance, kept in its settings data for the spin
	/// services and directors.
	/// </summary>
	public class InstanceStageData
	{
		public IStageData stageData;
	}
}
