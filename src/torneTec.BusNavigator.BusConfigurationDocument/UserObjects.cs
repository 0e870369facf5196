/*
 * Defines the user objects that set up monitoring, logging, replay and traffic filtering, and the
 * part of the bus configuration root that holds them. The root holds monitors, loggings, replays
 * and filters; a filter holds monitors and loggings of its own. Every such collection gets its own
 * UserObjectRenamer instance. Most settings begin with fixed defaults, so a newly created object
 * is already usable.
 */
using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Internal.MonitoringViewSettings;
using Direction = torneTec.BusNavigator.Data.Model.UserObjects.Enums.Direction;
using MessageFormat = torneTec.BusNavigator.Data.Model.UserObjects.Enums.MessageFormat;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// ProtocolType is fixed at construction. MonitorSetting stays null until it is assigned.
    /// </summary>
    public class Monitor(object parent, ProtocolType protocolType, string uniqueObjectIdentifier, string name) : BnNamedObject(parent, name), IMonitor
    {
        public ProtocolType ProtocolType { get; } = protocolType;

        public string UniqueObjectIdentifier { get; set; } = uniqueObjectIdentifier;

        public HostMonitoringOptions HostMonitoringOptions { get; } = new();

        public IMonitorSetting MonitorSetting { get; set; }
    }

    public class Logging : BnNamedObject, ILogging
    {
        /// <summary>
        /// The flat constructor arguments are copied into a HostLoggingOptions object, which cannot
        /// be replaced afterwards; only its members can change.
        /// </summary>
        public Logging(object parent, ProtocolType protocolType, string name, bool enabled, bool continuousLogging, string logFilePath,
            bool overwriteEnabled, double duration, TimeAxis timeAxis, bool enableBusStatistics, string uniqueObjectIdentifier)
            : base(parent, name)
        {
            ProtocolType = protocolType;
            Enabled = enabled;
            UniqueObjectIdentifier = uniqueObjectIdentifier;
            HostLoggingOptions = new HostLoggingOptions
            {
                ContinuousLogging = continuousLogging,
                LogFileFullPath = logFilePath,
                OverwriteEnabled = overwriteEnabled,
                Duration = duration,
                TimeAxis = timeAxis,
                EnableBusStatistics = enableBusStatistics,
            };
        }

        public bool Enabled { get; set; }

        public ProtocolType ProtocolType { get; }

        public string UniqueObjectIdentifier { get; set; }

        public HostLoggingOptions HostLoggingOptions { get; }
    }

    /// <summary>
    /// A new replay starts with an empty log path, a Duration of 10, one pass, RepeatType Passes,
    /// section 0, and inactive.
    /// </summary>
    public class Replay(object parent, string uniqueObjectIdentifier, string name, ProtocolType protocolType) : BnNamedObject(parent, name), IReplay
    {
        public string UniqueObjectIdentifier { get; set; } = uniqueObjectIdentifier;

        public ProtocolType ProtocolType { get; set; } = protocolType;

        public string LogFileFullPath { get; set; } = string.Empty;

        public double Duration { get; set; } = 10;

        public int NumberOfPasses { get; set; } = 1;

        public bool StartMonitoringOnReplay { get; set; }

        public RepeatType RepeatType { get; set; } = RepeatType.Passes;

        public int ActiveSection { get; set; }

        public bool Active { get; set; }
    }

    /// <summary>
    /// A monitoring filter; the monitors and loggings below it see only the traffic it lets through.
    /// </summary>
    public class MonitoringFilter : BnNamedObject, IMonitoringFilter, IMonitorSupport, ILoggerSupport
    {
        /// <summary>
        /// Filter conditions and Ethernet filter conditions are kept in two separate collections,
        /// both parented to the filter.
        /// </summary>
        public MonitoringFilter(object parent, string uniqueObjectIdentifier, string name, ProtocolType protocolType)
            : base(parent, name)
        {
            UniqueObjectIdentifier = uniqueObjectIdentifier;
            ProtocolType = protocolType;
            FilterConditions = new BnCollection<IFilterCondition>(this);
            EthernetFilterConditions = new BnCollection<IEthernetFilterCondition>(this);
            // Monitors and loggings created here are children of this filter, not of the
            // configuration root.
            Monitors = new Monitors(this, new UserObjectRenamer());
            Loggings = new Loggings(this, new UserObjectRenamer());
        }

        public string UniqueObjectIdentifier { get; set; }

        public ProtocolType ProtocolType { get; }

        public IBnCollection<IFilterCondition> FilterConditions { get; }

        public IBnCollection<IEthernetFilterCondition> EthernetFilterConditions { get; }

        public IMonitors Monitors { get; set; }

        public ILoggings Loggings { get; set; }
    }

    public class FilterCondition(object parent) : IFilterCondition
    {
        public object Parent { get; set; } = parent;

        public int FrameMinId { get; set; }

        public int FrameMaxId { get; set; }

        /// <summary>
        /// ControllerIDs cannot be replaced; it starts empty and is filled by adding to it.
        /// </summary>
        public List<int> ControllerIDs { get; } = [];

        /// <summary>
        /// FrameId starts at -1, not 0.
        /// </summary>
        public int FrameId { get; set; } = -1;

        public string CommunicationClusterName { get; set; } = string.Empty;

        public string NetworkNodeName { get; set; } = string.Empty;

        public FilterConditionBehavior Behavior { get; set; }

        /// <summary>
        /// By default a condition covers both directions, filters by network node and uses
        /// MessageFormat NONE.
        /// </summary>
        public Direction Direction { get; set; } = Direction.TXRX;

        public FilterConditionType FilterType { get; set; } = FilterConditionType.NetworkNode;

        public MessageFormat MessageFormat { get; set; } = MessageFormat.NONE;
    }

    public class EthernetFilterCondition(object parent) : IEthernetFilterCondition
    {
        public object Parent { get; set; } = parent;

        public string Expression { get; set; } = string.Empty;
    }

    /// <summary>
    /// The content of a user-defined database of the oldest user-data files; nothing of it is read.
    /// </summary>
    public class ExportDBRoot
    {
    }

    /// <summary>
    /// The root holds user objects too: those of a whole bus type.
    /// </summary>
    public partial class BusConfiguration : IMonitorSupport, ILoggerSupport, IReplaySupport, IMonitoringFilterSupport
    {
        public SystemType SystemType { get; set; }

        /// <summary>
        /// Each of these collections is created on the first get, with the root as parent.
        /// Assigning null means the next get creates a fresh empty collection, not a null one.
        /// </summary>
        public IMonitors Monitors { get => field ??= new Monitors(this, new UserObjectRenamer()); set; }

        public ILoggings Loggings { get => field ??= new Loggings(this, new UserObjectRenamer()); set; }

        public IReplays Replays { get => field ??= new Replays(this, new UserObjectRenamer()); set; }

        public IMonitoringFilters Filters { get => field ??= new MonitoringFilters(this, new UserObjectRenamer()); set; }
    }
}
