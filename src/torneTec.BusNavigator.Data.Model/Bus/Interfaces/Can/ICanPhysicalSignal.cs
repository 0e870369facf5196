/*
 * Marks a physical signal as a CAN signal; it adds no members.
 */
namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.Can
{
    public interface ICanPhysicalSignal : IPhysicalSignal
    {
    }
}
