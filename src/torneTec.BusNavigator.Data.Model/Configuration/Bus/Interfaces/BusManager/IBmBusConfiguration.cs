namespace torneTec.BusNavigator.Data.Model.Configuration.Bus.Interfaces.BusManager
{
    /// <summary>
    /// A bus configuration of the Bus Manager that gave features to the bus objects.
    /// </summary>
    public interface IBmBusConfiguration
    {
        string Name { get; }
    }
}
