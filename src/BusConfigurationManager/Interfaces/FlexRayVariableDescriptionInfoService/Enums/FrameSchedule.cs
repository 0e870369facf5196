/*
 * Two-value schedule kind; unset fields default to Dynamic, value zero.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FrameSchedule
    {
        Dynamic,
        Static
    }
}
