/// <summary>
/// A machine's special definition (MachineDefiner): the default, or the 3-2-1 flying sack
/// machines whose odds DefaultOddsData sets apart.
/// </summary>
public enum eMachineDefinition
{
	DEFAULT,
	DEFINITION_3_2_1_SACK
}
