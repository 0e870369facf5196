using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument.LIN
{
    /// <summary>
    /// LIN hardware built from a variable description.
    /// </summary>
    public class LINHardware(string name, object parent) : BusHardware(parent, name, BusType.Lin, ProtocolType.LIN);

    public class LINMatrixVariableInfo(object parent) : BnObject(parent), ICommunicationMatrixVariableInfo;

    public class LINArNetworkNode(string name, object parent) : BnNamedObject(parent, name), INetworkNode
    {
        public IChannels Channels { get; set; }
    }

    public class LINChannel(object parent) : BnNamedObject(parent, null), IChannel
    {
        public string ID { get; set; }

        public IFrames Frames { get; set; }
    }

    /// <summary>
    /// A PDU of a LIN frame.
    /// </summary>
    public class LINArMessage(string name, object parent) : BnNamedObject(parent, name), IMessage
    {
        public int ID { get; set; }

        public Direction Direction { get; set; }

        public MessageType MessageType { get; set; }

        public int Length { get; set; }

        public IPhysicalSignals PhysicalSignals { get; set; }

        public IMessages SubPDUs { get; set; }

        public ILinMessageVariableInfo RXVariableInfo { get; set; }

        public ILinMessageVariableInfo TXVariableInfo { get; set; }
    }

    public class LINArMessagePhysicalSignal(string name, object parent) : PhysicalSignal(name, parent)
    {
        /// <summary>
        /// The linear scales from raw to physical value, each for the physical range from LowerLimit to UpperLimit.
        /// </summary>
        public LINPhysicalSignalCompuScales CompuScales { get; set; }
    }

    public class LINArPhysicalSignalVariableInfo(object parent) : PhysicalSignalVariableInfo(parent);

    /// <summary>
    /// physical = raw * <see cref="Scale"/> + <see cref="Offset"/>, for the physical values from LowerLimit to UpperLimit.
    /// </summary>
    public class LINPhysicalSignalCompuScale(object parent) : BnObject(parent)
    {
        public double Scale { get; set; }

        public double Offset { get; set; }

        public string Unit { get; set; }

        public double LowerLimit { get; set; }

        public double UpperLimit { get; set; }
    }

    public class LINPhysicalSignalCompuScales(object parent) : BnCollection<LINPhysicalSignalCompuScale>(parent);
}
