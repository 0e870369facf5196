/*
 * Maps an IPDU triggering to a MessageType by inspecting its IPDU. Known PDU entity types map
 * directly, any other IStandardIPDU counts as a plain Pdu, and a missing IPDU or an unmatched type
 * gives Unknown.
 */
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    /// <summary>
    /// Provides a <see cref="MessageType"/>.
    /// </summary>
    internal class MessageTypeProvider : IMessageTypeProvider
    {
        public MessageType GetMessageTypeByPduTriggering(IIPDUTriggering pduTriggering)
        {
            var ipduTriggering = pduTriggering.IPDU;

            if (ipduTriggering != null)
            {
                // The entity type is checked before the IStandardIPDU test, so a listed type such
                // as NMPDU wins even if the object is also an IStandardIPDU. J1939TP and
                // J1939DString both map to J1939. The pduTriggering argument itself must not be
                // null.
                switch (ipduTriggering.PDUEntityType)
                {
                    case EPDUEntityType.DCM:
                        return MessageType.Pdu;
                    case EPDUEntityType.NMPDU:
                        return MessageType.NM;
                    case EPDUEntityType.SocketConnectionIPDUIdentifier:
                        return MessageType.Raw;
                    case EPDUEntityType.IContainerIPDU:
                        return MessageType.Container;
                    case EPDUEntityType.J1939TP:
                    case EPDUEntityType.J1939DString:
                        return MessageType.J1939;
                }

                if (ipduTriggering is IStandardIPDU)
                {
                    return MessageType.Pdu;
                }
            }

            return MessageType.Unknown;
        }
    }
}
