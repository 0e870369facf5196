using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet
{
    /// <summary>
    /// An Ethernet channel: its PDUs, which the PDUs of its sockets refer to.
    /// </summary>
    public interface IEthernetChannel : IChannel
    {
        IMessages BusMessages { get; set; }
    }

    public interface ISocket : IBnNamedObject
    {
        SocketType SocketType { get; set; }
    }

    public interface ISockets : IBnCollection<ISocket>
    {
    }

    public interface IEthernetMessage : IMessage
    {
        /// <summary>
        /// The PDUs of sockets that refer to this PDU of the channel.
        /// </summary>
        List<IAliasEthernetMessage> IncomingReferences { get; }
    }

    /// <summary>
    /// A PDU of a socket that stands for a PDU of the channel.
    /// </summary>
    public interface IAliasEthernetMessage : IEthernetMessage
    {
    }
}
