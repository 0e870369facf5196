using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Base.Interfaces
{
    /// <summary>
    /// A node of the tree that holds monitors.
    /// </summary>
    public interface IMonitorSupport
    {
        IMonitors Monitors { get; set; }
    }

    /// <summary>
    /// A node of the tree that holds loggings.
    /// </summary>
    public interface ILoggerSupport
    {
        ILoggings Loggings { get; set; }
    }

    /// <summary>
    /// A node of the tree that holds monitoring filters.
    /// </summary>
    public interface IMonitoringFilterSupport
    {
        IMonitoringFilters Filters { get; set; }
    }

    /// <summary>
    /// A node of the tree that holds replays.
    /// </summary>
    public interface IReplaySupport
    {
        IReplays Replays { get; set; }
    }
}
