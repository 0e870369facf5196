/*
 * Protocol values numbered 0 to 4 in declared order; the zero default is FLEXRAY, not UNSPECIFIC.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxEProtocol
    {
        FLEXRAY,
        CAN,
        LIN,
        UNSPECIFIC,
        ETHERNET
    }
}
