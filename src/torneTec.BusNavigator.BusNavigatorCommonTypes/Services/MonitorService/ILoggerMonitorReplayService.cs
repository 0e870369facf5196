using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService
{
    /// <summary>
    /// The service behind the monitors, loggings and replays.
    /// </summary>
    public interface ILoggerMonitorReplayService
    {
        IMonitorAccessService MonitorAccessService { get; }

        IFeatureValidatorFactory GetFeatureValidatorFactory();
    }

    /// <summary>
    /// Access to the monitoring tasks of the real-time application.
    /// </summary>
    public interface IMonitorAccessService
    {
        /// <summary>
        /// The id of the task that monitors <paramref name="hardware"/>'s bus.
        /// </summary>
        int GetMonitoringTaskId(IHardware hardware, BusType busType);
    }

    /// <summary>
    /// Tells which features the user objects can have on the present configuration.
    /// </summary>
    public interface IFeatureValidatorFactory
    {
        IBusStatisticValidator GetBusStatisticValidator(ILogging logging);
    }

    public interface IBusStatisticValidator
    {
        bool IsBusStatisticFeatureAvailable(out IErrorMessage errorMessage);
    }
}
