using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Features.Interfaces
{
    /// <summary>
    /// The version of the blockset that generated a configuration.
    /// </summary>
    public interface IVersion
    {
        string Version { get; }
    }

    /// <summary>
    /// A gateway of a hardware.
    /// </summary>
    public interface IBaseGateway : IBnNamedObject
    {
    }

    /// <summary>
    /// The gateways of a hardware.
    /// </summary>
    public interface IBaseGateways : IBnCollection<IBaseGateway>
    {
    }

    /// <summary>
    /// The TRC variables of a hardware.
    /// </summary>
    public interface IHardwareVariableInfo : IBnObject
    {
    }
}
