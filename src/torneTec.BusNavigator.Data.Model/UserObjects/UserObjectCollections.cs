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

    /// <summary>
    /// A collection of user objects; the views learn of changes from the object model events, which the silent
    /// variants leave to their caller.
    /// </summary>
    public class UserObjectCollection<T>(object parent, UserObjectRenamer renamer) : BnCollection<T>(parent), IUserObjectCollection<T>
    {
        public UserObjectRenamer Renamer { get; } = renamer;

        public void SilentAdd(T item) => Add(item);

        public void SilentRemove(T item) => Remove(item);
    }

    public class Monitors(object parent, UserObjectRenamer renamer) : UserObjectCollection<IMonitor>(parent, renamer), IMonitors;

    public class Loggings(object parent, UserObjectRenamer renamer) : UserObjectCollection<ILogging>(parent, renamer), ILoggings;

    public class Replays(object parent, UserObjectRenamer renamer) : UserObjectCollection<IReplay>(parent, renamer), IReplays;

    public class MonitoringFilters(object parent, UserObjectRenamer renamer) : UserObjectCollection<IMonitoringFilter>(parent, renamer), IMonitoringFilters;
}
