/*
 * Adds four settable integer timing fields to IFxObject; no ranges are enforced here.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    public interface IFxTiming: IFxObject
    {
        int BaseCycle { get; set; }
        int CycleRepetition { get; set; }
        int SlotID { get; set; }
        int CycleCounter { get; set; }
    }
}
