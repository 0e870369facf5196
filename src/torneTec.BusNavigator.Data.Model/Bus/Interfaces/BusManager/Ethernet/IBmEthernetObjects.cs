/*
 * Interfaces for the Ethernet service tree that a Bus Manager configuration creates. A service
 * holds event groups and methods, each event group holds events, and events and methods hold
 * parameters. Each node also carries the Bus Manager identifier and configured state from
 * IBmObject.
 */
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.Ethernet
{
    public interface IBmEthernetService : IBmObject
    {
        ServiceInstanceType ServiceInstanceType { get; set; }

        IBnCollection<IBmEthernetEventGroup> EthernetEventGroups { get; }

        IBnCollection<IBmEthernetMethod> EthernetMethods { get; }
    }

    public interface IBmEthernetEventGroup : IBmObject
    {
        IBnCollection<IBmEthernetEvent> EthernetEvents { get; }
    }

    public interface IBmEthernetEvent : IBmObject
    {
        IBnCollection<IBmEthernetParameter> EthernetParameters { get; }
    }

    public interface IBmEthernetMethod : IBmObject
    {
        IBnCollection<IBmEthernetParameter> EthernetParameters { get; }
    }

    public interface IBmEthernetParameter : IBmObject
    {
        ParameterType ParameterType { get; }

        /// <summary>
        /// Parameters of the same type, so parameters nest to any depth.
        /// </summary>
        IBnCollection<IBmEthernetParameter> Parameters { get; }
    }

    /// <summary>
    /// Adds no members beyond IBmObject's name, identifier and configured flag.
    /// </summary>
    public interface IBmEthernetGlobalTimeDomain : IBmObject
    {
    }
}
