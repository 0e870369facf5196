using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService
{
    /// <summary>
    /// The service behind the monitors, loggings and replays.
    /// </summary>
    public interface ILoggerMonitorReplayService
    {
        IFeatureValidatorFactory GetFeatureValidatorFactory();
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
