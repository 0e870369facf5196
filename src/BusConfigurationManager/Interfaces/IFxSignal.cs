/*
 * Contract for a signal whose coding and TrcPath can both be reassigned.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxSignal : IFxObject
    {
        IFxCoding Coding { get; set; }

        string TrcPath { get; set; }
    }
}
