/*
 * Turns a static socket connection into the list of PDUs that the current communication controller
 * takes part in. GetSocketConnectionPdus first checks whether the controller's ID appears among
 * the Ethernet ECU connectors of the connection's remote and local addresses; if it does not, no
 * PDUs are produced. For each IPDU triggering without PDU service properties, GetPortDirection
 * works out whether the controller receives, sends or both. A PduTransformer built for the
 * matching port direction then turns the triggering into a Pdu, whose Direction is overwritten
 * with the computed value.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;

using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    /// <summary>
    /// Transforms a <see cref="IStaticSocketConnection"/> to a <see cref="Pdu"/>.
    /// </summary>
    internal class StaticSocketConnectionTransformer
    {
        private readonly ITransformationObject parent;
        private readonly IStaticSocketConnection staticSocketConnection;
        private readonly ITransformerCache transformerCache;
        private readonly IECUConnector ecuConnector;
        private readonly ICommunicationController communicationController;

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticSocketConnectionTransformer"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="staticSocketConnection">The static socket connection which is going to be transformed.</param>
        /// <param name="transformerCache">The transformation cache.</param>
        /// <param name="ecuConnector">The current ecu connector.</param>
        /// <param name="communicationController">The communication controller.</param>
        public StaticSocketConnectionTransformer(ITransformationObject parent, IStaticSocketConnection staticSocketConnection, ITransformerCache transformerCache, IECUConnector ecuConnector, ICommunicationController communicationController)
        {
            this.parent = parent;
            this.staticSocketConnection = staticSocketConnection;
            this.transformerCache = transformerCache;
            this.ecuConnector = ecuConnector;
            this.communicationController = communicationController;
        }
        
        /// <summary>
        /// Performs the transformation.
        /// </summary>
        /// <returns>The transformation result.</returns>
        public SocketTransformerResult DoTransform()
        {
            // Each found Pdu is copied into the result's PDUs collection; an empty list yields a
            // result with no PDUs.
            var result = new SocketTransformerResult();

            var foundPdus = this.GetSocketConnectionPdus();
            foreach (var pdu in foundPdus)
            {
                result.PDUs.Add(pdu);
            }

            return result;
        }

        private List<Pdu> GetSocketConnectionPdus()
        {
            var foundPdus = new List<Pdu>();

            var currentCommCtrlId = this.communicationController.ID;
            // Controllers are matched by ID string, not by object. Connectors of both the remote
            // and the local address count, so a controller on either end qualifies. A null
            // identifier list also gives an empty result.
            if (this.GetEthernetEcuConnectors(staticSocketConnection).Select(x => x.CommunicationController.ID).Contains(currentCommCtrlId) && this.staticSocketConnection.SocketConnectionIpduIdentifiers != null)
            {
                foreach (var socketIpduConn in this.staticSocketConnection.SocketConnectionIpduIdentifiers)
                {
                    // Identifiers whose triggering or IPDU is null are skipped, as are triggerings
                    // that carry PduServiceProperties; only the remaining plain IPDU triggerings
                    // are transformed here.
                    if (socketIpduConn.IPDUTriggering?.IPDU != null && socketIpduConn.IPDUTriggering.PduServiceProperties == null)
                    {
                        var direction = GetPortDirection(socketIpduConn.IPDUTriggering.InPorts, socketIpduConn.IPDUTriggering.OutPorts, currentCommCtrlId);
                        // Only a pure Tx maps to PortDirection.Out; Rx, RxTx and None all map to
                        // In. For example, a controller found on both an in port and an out port
                        // gives RxTx, so the PduTransformer looks at in ports.
                        var portDirection = direction == Direction.Tx ? PortDirection.Out : PortDirection.In;
                        var pduTransformer = new PduTransformer(ecuConnector, transformerCache, portDirection);
                        var pduTriggeringTransformerResult = pduTransformer.TransformPduTriggering(parent, socketIpduConn.IPDUTriggering);
                        if (pduTriggeringTransformerResult.Pdu != null)
                        {
                            // The direction is set after the transformation, so it replaces
                            // whatever direction the PduTransformer may have assigned, including
                            // keeping RxTx where the transformer only saw In.
                            pduTriggeringTransformerResult.Pdu.Direction = direction;
                            foundPdus.Add(pduTriggeringTransformerResult.Pdu);
                        }
                    }
                }
            }

            return foundPdus;
        }

        private List<IEthernetECUConnector> GetEthernetEcuConnectors(IStaticSocketConnection socketConnection)
        {
            var ethernetEcuConnectors = new List<IEthernetECUConnector>();

            // Each address is checked with null-conditional access, so a missing address or
            // connector list adds nothing instead of throwing. Remote connectors come before local
            // ones and duplicates are kept, which makes no difference to the Contains check.
            if (socketConnection.RemoteAddress?.EthernetECUConnectors != null)
            {
                ethernetEcuConnectors.AddRange(socketConnection.RemoteAddress.EthernetECUConnectors);
            }

            if (socketConnection.LocalAddress?.EthernetECUConnectors != null)
            {
                ethernetEcuConnectors.AddRange(socketConnection.LocalAddress.EthernetECUConnectors);
            }

            return ethernetEcuConnectors;
        }

        /// <summary>
        /// Returns Rx when the ID is on an in port, Tx when it is only on an out port, RxTx when it
        /// is on both, and None when it is on neither. For example, a match on an in port sets Rx,
        /// and a later out-port match returns RxTx. Null ports, connectors or controllers are
        /// passed over by the null-conditional chain. The two lists themselves must not be null.
        /// </summary>
        private Direction GetPortDirection(IList<IInPort> inPorts, IList<IOutPort> outPorts, string commControllerId)
        {
            Direction direction = Direction.None;

            foreach (var inPort in inPorts)
            {
                if (inPort?.ECUConnector?.CommunicationController?.ID == commControllerId)
                {
                    direction = Direction.Rx;
                    break;
                }
            }

            foreach (var outPort in outPorts)
            {
                if (outPort?.ECUConnector?.CommunicationController?.ID == commControllerId)
                {
                    return direction == Direction.None ? Direction.Tx : Direction.RxTx;
                }
            }

            return direction;
        }
    }
}
