using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// Base of the object model's objects without a name.
    /// </summary>
    public abstract class BnObject(object parent) : IBnObject
    {
        public object Parent { get; set; } = parent;
    }

    /// <summary>
    /// Base of the bus hardware built from a variable description.
    /// </summary>
    public abstract class BusHardware(object parent, string name, BusType busType, ProtocolType hardwareType) : BnNamedObject(parent, name), IHardware
    {
        public IVersion BlocksetVersion { get; set; }

        public BusType BusType { get; set; } = busType;

        public IControllers Controllers { get; set; }

        public IBaseGateways Gateways { get; set; }

        public int MonitoringHostServiceId { get; set; }

        public IHardwareVariableInfo VariableInfo { get; set; }

        public string GUID { get; init; }

        public ProtocolType HardwareType { get; } = hardwareType;
    }

    /// <summary>
    /// The settings of a bus description's cluster; null where the description does not give them.
    /// </summary>
    public class CommunicationMatrixSettings
    {
        public string ProtocolVersion { get; set; }

        public long? MaxFrameLength { get; set; }

        public bool? IsHighLowBitOrder { get; set; }

        public BusType? Protocol { get; set; }

        public BitCountingPolicy? BitCountingPolicy { get; set; }

        public long? Speed { get; set; }

        public long? CanFdBaudrate { get; set; }
    }

    /// <summary>
    /// A CAN or LIN frame with its identifier, length and PDUs.
    /// </summary>
    public class Frame(string name, object parent) : BnNamedObject(parent, name), IFrame
    {
        public uint ID { get; set; }

        string IFrame.ID
        {
            get => ID.ToString();
            set => ID = uint.Parse(value);
        }

        public Direction Direction { get; set; }

        public bool IsStatic { get; set; }

        public MessageFormat CanMessageFormat { get; set; }

        public uint ByteLength { get; set; }

        public IMessages PDUs { get; set; }
    }

    /// <summary>
    /// The name of the raw values LowerLimit..UpperLimit of a signal, with their physical values.
    /// </summary>
    public class PhysicalSignalValueNamePair(string name, object parent, long lowerLimit, double lowerPhysicalValue, long upperLimit, double upperPhysicalValue)
        : BnNamedObject(parent, name), IPhysicalSignalValueNamePair
    {
        public long LowerLimit { get; } = lowerLimit;

        public double LowerPhysicalValue { get; } = lowerPhysicalValue;

        public long UpperLimit { get; } = upperLimit;

        public double UpperPhysicalValue { get; } = upperPhysicalValue;
    }
}
