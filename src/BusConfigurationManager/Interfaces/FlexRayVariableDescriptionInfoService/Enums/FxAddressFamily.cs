/*
 * Two address families; InterNetwork is value zero, so it is the default.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxAddressFamily
    {
      InterNetwork,
      InterNetworkV6
    }
}
