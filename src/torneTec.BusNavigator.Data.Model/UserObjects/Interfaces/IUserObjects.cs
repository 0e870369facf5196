using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;
using torneTec.BusNavigator.Internal.MonitoringViewSettings;
using Direction = torneTec.BusNavigator.Data.Model.UserObjects.Enums.Direction;
using MessageFormat = torneTec.BusNavigator.Data.Model.UserObjects.Enums.MessageFormat;

namespace torneTec.BusNavigator.Data.Model.UserObjects.Interfaces
{
    /// <summary>
    /// A monitor: shows the traffic of the bus below its parent.
    /// </summary>
    public interface IMonitor : IBnNamedObject, IBnUniqueIdentifier
    {
        ProtocolType ProtocolType { get; }

        HostMonitoringOptions HostMonitoringOptions { get; }

        IMonitorSetting MonitorSetting { get; set; }
    }

    /// <summary>
    /// A logging: writes the traffic of the bus below its parent to a log file.
    /// </summary>
    public interface ILogging : IBnNamedObject, IBnUniqueIdentifier
    {
        bool Enabled { get; set; }

        ProtocolType ProtocolType { get; }

        HostLoggingOptions HostLoggingOptions { get; }
    }

    /// <summary>
    /// A replay: plays a log file back onto the bus below its parent.
    /// </summary>
    public interface IReplay : IBnNamedObject, IBnUniqueIdentifier
    {
        string LogFileFullPath { get; set; }

        double Duration { get; set; }

        int NumberOfPasses { get; set; }

        bool StartMonitoringOnReplay { get; set; }

        RepeatType RepeatType { get; set; }

        ProtocolType ProtocolType { get; set; }

        int ActiveSection { get; set; }

        bool Active { get; set; }
    }

    /// <summary>
    /// A monitoring filter: lets only the traffic through that its conditions name.
    /// </summary>
    public interface IMonitoringFilter : IBnNamedObject, IBnUniqueIdentifier
    {
        ProtocolType ProtocolType { get; }

        IBnCollection<IFilterCondition> FilterConditions { get; }

        IBnCollection<IEthernetFilterCondition> EthernetFilterConditions { get; }
    }

    /// <summary>
    /// A condition of a CAN, LIN or J1939 filter.
    /// </summary>
    public interface IFilterCondition : IBnObject
    {
        int FrameMinId { get; set; }

        int FrameMaxId { get; set; }

        List<int> ControllerIDs { get; }

        int FrameId { get; set; }

        string CommunicationClusterName { get; set; }

        string NetworkNodeName { get; set; }

        FilterConditionBehavior Behavior { get; set; }

        Direction Direction { get; set; }

        FilterConditionType FilterType { get; set; }

        MessageFormat MessageFormat { get; set; }
    }

    /// <summary>
    /// A condition of an Ethernet filter: an expression over the packets' fields.
    /// </summary>
    public interface IEthernetFilterCondition : IBnObject
    {
        string Expression { get; set; }
    }

    /// <summary>
    /// A collection of user objects. The silent variants add and remove without telling the views, for example
    /// while the user objects are restored or closed.
    /// </summary>
    public interface IUserObjectCollection<T> : IBnCollection<T>
    {
        void SilentAdd(T item);

        void SilentRemove(T item);
    }

    public interface IMonitors : IUserObjectCollection<IMonitor>
    {
    }

    public interface ILoggings : IUserObjectCollection<ILogging>
    {
    }

    public interface IReplays : IUserObjectCollection<IReplay>
    {
    }

    public interface IMonitoringFilters : IUserObjectCollection<IMonitoringFilter>
    {
    }
}
