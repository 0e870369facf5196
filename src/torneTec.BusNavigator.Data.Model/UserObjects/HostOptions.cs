using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;

namespace torneTec.BusNavigator.Data.Model.UserObjects
{
    /// <summary>
    /// How the host keeps and shows what a monitor receives.
    /// </summary>
    public class HostMonitoringOptions
    {
        public bool SyncMonitoringWithParent { get; set; } = true;

        public RingBufferMode RingBufferMode { get; set; } = RingBufferMode.Continious;

        public double RingBufferSize { get; set; } = 10000;

        public bool UseJ1939PGNResolving { get; set; }

        /// <summary>
        /// Names the monitor shows instead of raw values (for example a MAC address), by the raw value.
        /// </summary>
        public Dictionary<string, string> NameResolutionMap { get; set; } = [];

        public int UpdateRate { get; set; } = 100;
    }

    /// <summary>
    /// Where and how the host writes what a logging receives.
    /// </summary>
    public class HostLoggingOptions
    {
        public string LogFileFullPath { get; set; } = string.Empty;

        public double Duration { get; set; } = 60;

        public bool OverwriteEnabled { get; set; }

        public bool ContinuousLogging { get; set; }

        public TimeAxis TimeAxis { get; set; } = TimeAxis.ApplicationTime;

        public bool EnableBusStatistics { get; set; }
    }
}
