/*
 * Two frame behaviors; Can20 is value zero and the default for unset fields.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxECanFrameTxBehavior
    {
        Can20,

        CanFd,
    }
}
