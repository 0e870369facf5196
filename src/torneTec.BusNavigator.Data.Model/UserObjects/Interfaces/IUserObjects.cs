using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.UserObjects.Interfaces
{
    public interface IMonitor : IBnNamedObject
    {
    }

    public interface ILogging : IBnNamedObject
    {
    }

    public interface IMonitoringFilter : IBnNamedObject
    {
    }

    public interface IMonitors : IBnCollection<IMonitor>
    {
    }

    public interface ILoggings : IBnCollection<ILogging>
    {
    }

    public interface IMonitoringFilters : IBnCollection<IMonitoringFilter>
    {
    }
}
