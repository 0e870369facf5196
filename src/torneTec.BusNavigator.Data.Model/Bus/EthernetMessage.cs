using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet;

namespace torneTec.BusNavigator.Data.Model.Bus
{
    /// <summary>
    /// A PDU of an Ethernet channel, or a part of a multiplexed one.
    /// </summary>
    public class EthernetMessage : BnNamedObject, IEthernetMessage
    {
        public EthernetMessage(string name, object parent)
            : base(parent, name)
        {
            PhysicalSignals = new PhysicalSignals(this);
            SubPDUs = new Messages(this);
        }

        public Direction Direction { get; set; }

        public MessageType MessageType { get; set; }

        public int Length { get; set; }

        public string UniquePath { get; set; }

        public string UniqueIdentifier { get; set; }

        /// <summary>
        /// The selector value of a switched part of a multiplexed PDU.
        /// </summary>
        public int SwitchCode { get; set; }

        public IPhysicalSignals PhysicalSignals { get; set; }

        public IMessages SubPDUs { get; set; }

        public List<IAliasEthernetMessage> IncomingReferences { get; } = [];
    }

    /// <summary>
    /// A PDU of a socket: it stands for <see cref="ReferencedMessage"/> of the channel and has the same name.
    /// </summary>
    public class AliasEthernetMessage(object parent, IEthernetMessage referencedMessage)
        : EthernetMessage(referencedMessage.Name, parent), IAliasEthernetMessage
    {
        public IEthernetMessage ReferencedMessage { get; } = referencedMessage;
    }
}
