/*
 * Contract for a timing entry with settable base cycle, cycle counter and cycle repetition, all
 * signed shorts, plus a string slot ID.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxTiming : IFxObject
    {
        short BaseCycle { get; set; }

        short CycleCounter { get; set; }

        short CycleRepetition { get; set; }

        string SlotID { get; set; }
    }
}
