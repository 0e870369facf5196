using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;

namespace torneTec.BusNavigator.Data.Model.UserObjects
{
    /// <summary>
    /// Keeps the names of the user objects in one collection unique.
    /// </summary>
    public class UserObjectRenamer
    {
    }

    public class Monitors(object parent, UserObjectRenamer renamer) : BnCollection<IMonitor>(parent), IMonitors
    {
        public UserObjectRenamer Renamer { get; } = renamer;
    }

    public class Loggings(object parent, UserObjectRenamer renamer) : BnCollection<ILogging>(parent), ILoggings
    {
        public UserObjectRenamer Renamer { get; } = renamer;
    }

    public class MonitoringFilters(object parent, UserObjectRenamer renamer) : BnCollection<IMonitoringFilter>(parent), IMonitoringFilters
    {
        public UserObjectRenamer Renamer { get; } = renamer;
    }
}
