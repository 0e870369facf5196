/*
 * Four LIN frame kinds numbered 0 to 3 in declared order; Unconditional is the default.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxELINFrameType
    {
        Unconditional,
        Sporadic,
        EventTriggered,
        Diagnostic
    }
}
