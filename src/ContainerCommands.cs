/*
 * Names twelve container command kinds; values count from zero in declaration order, so reordering
 * renumbers them.
 */
namespace LocalGPRSserver
{
	public enum ContainerCommands
	{
		StartDefrost,
		ChangeTempSetpoint,
		ChangeHumSetpoint,
		ChangeO2Setpoint,
		ChangeCO2Setpoint,
		ChangeVentAbsSetpoint,
		StartFullPTI,
		StartBriefPTI,
		StartSmartPTI,
		ChangeContainerID,
        SetEfficiencyMode,
        QuickPoll

	}
}
