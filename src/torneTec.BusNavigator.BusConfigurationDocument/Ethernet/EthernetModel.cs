/*
 * Ethernet classes of the object model: hardware, controller, network node, channel, socket,
 * socket collection and physical signal, each built from a parent object and, for most, a name.
 * The hardware fixes its bus and protocol type to Ethernet in the base call. Of the collection
 * properties declared here, only the channel's BusMessages is created in a constructor; the rest
 * stay null until the building code assigns them.
 */
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Ethernet;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument.Ethernet
{
    /// <summary>
    /// Ethernet hardware built from a variable description.
    /// </summary>
    public class EthernetHardware : BusHardware
    {
        /// <summary>
        /// The monitoring host service ID and GUID are set after the base constructor. That
        /// constructor receives BusType.Ethernet with ProtocolType.Ethernet, a pair that
        /// ConfigurationHelper.ToBusType and ToProtocolType map onto each other.
        /// </summary>
        public EthernetHardware(object parent, string name, int monitoringHostServiceId, string guid)
            : base(parent, name, BusType.Ethernet, ProtocolType.Ethernet)
        {
            MonitoringHostServiceId = monitoringHostServiceId;
            GUID = guid;
        }
    }

    public class EthernetController(object parent, string name) : BnNamedObject(parent, name), IController
    {
        public string Identifier { get; set; }

        public int UniqueID { get; set; }

        public ICommunicationMatrices CommunicationMatrices { get; set; }
    }

    public class EthernetMatrixVariableInfo(object parent) : BnObject(parent), ICommunicationMatrixVariableInfo;

    /// <summary>
    /// Takes the name first and the parent second, the reverse of EthernetController, so check the
    /// argument order when creating one.
    /// </summary>
    public class EthernetNetworkNode(string name, object parent) : BnNamedObject(parent, name), INetworkNode
    {
        public IChannels Channels { get; set; }
    }

    /// <summary>
    /// An Ethernet channel: its sockets, and the PDUs that the sockets' PDUs refer to.
    /// </summary>
    public class EthernetChannel : BnNamedObject, IEthernetChannel
    {
        /// <summary>
        /// The base gets a null name. BusMessages is created here with this channel as its parent,
        /// so it is non-null right after construction, unlike Sockets.
        /// </summary>
        public EthernetChannel(object parent)
            : base(parent, null)
        {
            BusMessages = new Messages(this);
        }

        public string ID { get; set; }

        public uint? VlanIdentifier { get; set; }

        public ISockets Sockets { get; set; }

        public IMessages BusMessages { get; set; }
    }

    /// <summary>
    /// A socket with its settings, its PDUs and the sockets it reaches.
    /// </summary>
    public class EthernetSocket(string name, object parent) : BnNamedObject(parent, name), ISocket
    {
        public SocketSettings SocketSettings { get; set; }

        public SocketType SocketType { get; set; }

        public IMessages BusMessages { get; set; }

        public ISockets Sockets { get; set; }
    }

    /// <summary>
    /// A concrete ISockets, the type of both EthernetChannel.Sockets and EthernetSocket.Sockets.
    /// </summary>
    public class EthernetSockets(object parent) : BnCollection<ISocket>(parent), ISockets;

    public class EthernetPhysicalSignal(string name, object parent) : PhysicalSignal(name, parent);
}
