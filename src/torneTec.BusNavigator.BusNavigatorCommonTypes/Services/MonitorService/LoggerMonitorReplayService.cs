using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService
{
    public class LoggerMonitorReplayService : ILoggerMonitorReplayService, IFeatureValidatorFactory
    {
        public IFeatureValidatorFactory GetFeatureValidatorFactory() => this;

        public IBusStatisticValidator GetBusStatisticValidator(ILogging logging) => new BusStatisticValidator(logging);

        /// <summary>
        /// Bus statistics come from the monitoring service of the hardware: the one the logging sits below or, for a
        /// logging of the whole configuration, one of the logging's bus type.
        /// </summary>
        private sealed class BusStatisticValidator(ILogging logging) : IBusStatisticValidator
        {
            public bool IsBusStatisticFeatureAvailable(out IErrorMessage errorMessage)
            {
                IHardware hardware = logging.GetParent<IHardware>()
                    ?? logging.GetParent<IBusConfiguration>()?.Processors.SelectMany(p => p.Hardwares).FirstOrDefault(h => h.BusType == logging.ProtocolType.ToBusType());
                bool available = hardware?.MonitoringHostServiceId >= 0;
                errorMessage = available ? null : new ErrorMessage((long)MessageNumber.BusStatisticsNotAvailable, [logging.Name]);
                return available;
            }
        }
    }
}
