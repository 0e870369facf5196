using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Configuration.Interfaces
{
    /// <summary>
    /// The bus hardware of a processor with its controllers.
    /// </summary>
    public interface IHardware : IBnNamedObject
    {
        IVersion BlocksetVersion { get; }

        BusType BusType { get; set; }

        IControllers Controllers { get; set; }

        IBaseGateways Gateways { get; set; }

        int MonitoringHostServiceId { get; set; }

        IHardwareVariableInfo VariableInfo { get; set; }

        string GUID { get; }

        ProtocolType HardwareType { get; }
    }

    /// <summary>
    /// What the Bus Navigator itself calls on a hardware.
    /// </summary>
    public interface IHardwareInternal
    {
        void Restore();
    }

    /// <summary>
    /// A real-time processor with its bus hardware.
    /// </summary>
    public interface IProcessor : IBnNamedObject
    {
        IList<IHardware> Hardwares { get; }
    }

    /// <summary>
    /// The root of the object model.
    /// </summary>
    public interface IBusConfiguration : IBnNamedObject
    {
        IEnumerable<IProcessor> Processors { get; }

        SystemType SystemType { get; }
    }

    /// <summary>
    /// The root's state that the loaders change.
    /// </summary>
    public interface IBusConfigurationBase
    {
        bool Modified { get; set; }
    }

    /// <summary>
    /// The root's events for the views.
    /// </summary>
    public interface IBusConfigurationInternal
    {
        ObjectModelEvents ObjectModelEvents { get; }
    }
}
