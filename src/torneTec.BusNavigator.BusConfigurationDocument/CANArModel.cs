using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Can;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// CAN hardware built from a variable description.
    /// </summary>
    public class CANHardware(object parent, string name) : BusHardware(parent, name, BusType.CAN, ProtocolType.CAN);

    public class CANMatrixVariableInfo(object parent) : BnObject(parent), ICommunicationMatrixVariableInfo;

    public class CANChannel(object parent) : BnNamedObject(parent, null), IChannel
    {
        public string ID { get; set; }

        public IFrames Frames { get; set; }
    }

    /// <summary>
    /// A PDU of a CAN frame, or a part of a multiplexed PDU.
    /// </summary>
    public class CANArMessage(string name, object parent) : BnNamedObject(parent, name), IMessage
    {
        public int ID { get; set; }

        public Direction Direction { get; set; }

        public MessageType MessageType { get; set; }

        public MessageFormat MessageFormat { get; set; }

        public int Length { get; set; }

        /// <summary>
        /// The selector value of a switched part of a multiplexed PDU.
        /// </summary>
        public int SwitchCode { get; set; }

        public bool IsEnableRXReadOnlyRawBytes { get; set; }

        public bool IsEnableTXReadOnlyRawBytes { get; set; }

        public bool IsEnableTXReadWriteRawBytes { get; set; }

        public IPhysicalSignals PhysicalSignals { get; set; }

        public IMessages SubPDUs { get; set; }

        public ICanMessageVariableInfo RXVariableInfo { get; set; }

        public ICanMessageVariableInfo TXVariableInfo { get; set; }
    }

    public class CANArMessagePhysicalSignal(string name, object parent) : PhysicalSignal(name, parent), ICanPhysicalSignal;

    /// <summary>
    /// The TRC variables of a CAN frame in one direction: its path and, where the raw bytes can be accessed, their count.
    /// </summary>
    public class CANArMessageVariableInfo(object parent, bool rawBytesAvailable, Direction direction, string variablePath, int byteCount)
        : BnObject(parent), ICanMessageVariableInfo
    {
        public Direction Direction { get; } = direction;

        public string TrcPath { get; } = variablePath;

        public int RawByteCount { get; } = rawBytesAvailable ? byteCount : 0;
    }
}
