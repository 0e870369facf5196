using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService
{
    /// <summary>
    /// The monitoring, logging and replay of the buses.
    /// </summary>
    public interface ILoggerMonitorReplayService
    {
        IMonitorAccessService MonitorAccessService { get; }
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
    /// Gives each monitored hardware its own task id, counting up from the first task id of its bus type.
    /// </summary>
    public class LoggerMonitorReplayService : ILoggerMonitorReplayService, IMonitorAccessService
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
                int first = FirstTaskIds.GetValueOrDefault(busType);
                id = first + taskIds.Keys.Count(h => h.BusType == busType);
                taskIds[hardware] = id;
            }

            return id;
        }
    }
}
