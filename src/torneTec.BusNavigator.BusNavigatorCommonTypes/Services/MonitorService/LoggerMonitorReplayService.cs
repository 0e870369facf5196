using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService
{
    /// <summary>
    /// Gives each monitored hardware its own task id, counting up from the first task id of its bus type past the ids
    /// that are given or are the first of another bus type, and validates the features of the user objects.
    /// </summary>
    public class LoggerMonitorReplayService : ILoggerMonitorReplayService, IMonitorAccessService, IFeatureValidatorFactory
    {
        private readonly Dictionary<IHardware, int> taskIds = [];

        public IMonitorAccessService MonitorAccessService => this;

        /// <summary>
        /// The first task id of each bus type.
        /// </summary>
        public Dictionary<BusType, int> FirstTaskIds { get; } = new() { [BusType.Lin] = 30, [BusType.CAN] = 31 };

        public int GetMonitoringTaskId(IHardware hardware, BusType busType)
        {
            if (!taskIds.TryGetValue(hardware, out int id))
            {
                // A bus type without a first task id starts counting from 0.
                id = FirstTaskIds.GetValueOrDefault(busType);
                // The loop skips ids already handed out and the first ids of other bus types.
                // Example: the first Lin hardware gets 30. The second Lin hardware finds 30 taken
                // and 31 reserved for CAN, so it gets 32.
                while (taskIds.ContainsValue(id) || FirstTaskIds.Any(first => first.Key != busType && first.Value == id))
                {
                    id++;
                }

                // Ids are kept per hardware and never released. A later call for the same hardware
                // returns this id, even with another bus type.
                taskIds[hardware] = id;
            }

            return id;
        }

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
                // With no hardware found, null >= 0 is false, so the feature counts as not
                // available.
                bool available = hardware?.MonitoringHostServiceId >= 0;
                errorMessage = available ? null : new ErrorMessage((long)MessageNumber.BusStatisticsNotAvailable, [logging.Name]);
                return available;
            }
        }
    }
}
