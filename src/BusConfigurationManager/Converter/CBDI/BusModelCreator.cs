/*
 * Builds and reuses nodes of a bus-manager configuration tree (hardware, controllers,
 * communication matrices, network nodes, channels, frames, PDUs, signals, Ethernet services,
 * gateways and global time domains) from a transformed source description of the bus. Nearly every
 * method follows one get-or-create pattern: it searches the given parent's child collection for an
 * entry whose BmIdentifier (or name, bus type or frame key) matches the source object, and only if
 * none is found builds a new node, fills it from the source and adds it to that collection.
 * Repeated calls with the same source object therefore return the same node instead of adding
 * duplicates. Because each method takes the parent node as input, callers must create parents
 * before children, from hardware and controller down to PDUs and signals. A few private helpers
 * derive values for new nodes: the CAN message format, J1939 address fields, the byte count of
 * array signals, and hardware names.
 */
using torneTec.BusCodingLib;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Ethernet;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.J1939;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens;
using BusConfigurationManager.Messages;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.Ethernet;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.Common.BusData.Model.Interfaces;
using torneTec.Common.MessageHandler;
using System;
using System.Collections.Generic;
using System.Linq;
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    using BusType = torneTec.BusNavigator.Data.Model.Bus.Enums.BusType;
    using MessageType = torneTec.BusNavigator.Data.Model.Bus.Enums.MessageType;
    using Frame = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Frame;

    /// <summary>
    /// Stateless helper class; all state lives in the model collections passed in, so call order
    /// between methods matters only through parent-child links.
    /// </summary>
    internal static class BusModelCreator
    {
        /// <summary>
        /// Returns the communication matrix of the controller whose BmIdentifier equals the source
        /// cluster ID, creating and registering it if none exists. An existing matrix is returned
        /// as found; its settings are not refreshed from the source cluster.
        /// </summary>
        internal static IBmCommunicationMatrix GetOrCreateCluster(IController controller, Cluster cluster)
        {
            var cbdiCluster = cluster.RefObject;
            // SingleOrDefault throws InvalidOperationException if two matrices share the same
            // BmIdentifier, so the model must hold at most one per cluster ID. Entries that are
            // not IBmCommunicationMatrix are skipped by OfType.
            var existentCluster = controller.CommunicationMatrices.OfType<IBmCommunicationMatrix>().
                SingleOrDefault(communicationMatrix => communicationMatrix.BmIdentifier.Equals(cbdiCluster.ID));

            // If the cluster doesn't exist - create it
            if (existentCluster == null)
            {
                // The source file name is read from the cluster's special data group with the key
                // CommunicationMatrixName.
                string sourceDBCFile = cbdiCluster.GetSpecialDataGroupProperty("CommunicationMatrixName");

                // Each optional setting is copied only when its _isSet flag is true and is null
                // otherwise, so unset source values stay distinguishable from defaults.
                // CanFdBaudrate is filled only for CAN clusters that set it, and the protocol and
                // bit-counting policy are mapped into the model's enum types.
                existentCluster = new BmCommunicationMatrix(cbdiCluster.ShortName, controller)
                {
                    BmIdentifier = cbdiCluster.ID,
                    SourceDBCFile = sourceDBCFile,

                    CommunicationMatrixSettings = new CommunicationMatrixSettings
                    {
                        ProtocolVersion = cbdiCluster.ProtocolVersion_isSet ? cbdiCluster.ProtocolVersion : null,
                        MaxFrameLength = cbdiCluster.MaxFrameLength_isSet ? cbdiCluster.MaxFrameLength : null,
                        IsHighLowBitOrder = cbdiCluster.IsHighLowBitOrder_isSet ? cbdiCluster.IsHighLowBitOrder : null,
                        Protocol = cbdiCluster.Protocol_isSet ? cbdiCluster.Protocol.ToBusType() : null,
                        BitCountingPolicy =
                            cbdiCluster.BitCountingPolicy_isSet
                                ? cbdiCluster.BitCountingPolicy.
                                    MapEnum<torneTec.BusNavigator.Data.Model.Bus.Enums.BitCountingPolicy>()
                                : null,
                        Speed = cbdiCluster.Speed_isSet ? cbdiCluster.Speed : null,
                        CanFdBaudrate =
                            cbdiCluster is ICANCluster canCluster
                            && canCluster.CanFdBaudrate_isSet
                                ? canCluster.CanFdBaudrate
                                : null
                    },

                    ContainerIPduHeaderByteOrder = cluster.ContainerIPduHeaderByteOrder.AsContainerIPduHeaderByteOrder(),
                };

                // The matrix is added before Active is set; only newly created matrices are marked
                // active here, and existing ones keep whatever Active value they had.
                controller.CommunicationMatrices.Add(existentCluster);
                existentCluster.Active = true;
            }
            return existentCluster;
        }
        
        /// <summary>
        /// Returns the network node under the matrix whose BmIdentifier equals the ECU ID, creating
        /// it if needed; J1939 node information is attached only when the ECU provides it,
        /// otherwise the property is null.
        /// </summary>
        internal static IBmNetworkNode GetOrCreateNetworkNode(ICommunicationMatrix communicationMatrix, torneTec.Common.BusData.Model.Interfaces.IECU ecu)
        {
            // Duplicate BmIdentifiers among the matrix's network nodes make SingleOrDefault throw.
            var ibmnetworkNode = communicationMatrix.NetworkNodes.OfType<IBmNetworkNode>().
                SingleOrDefault(bmNetworkNode => bmNetworkNode.BmIdentifier.Equals(ecu.ID));

            //If Network node is not existent, then create it.
            if (ibmnetworkNode == null)
            {
                ibmnetworkNode = new BmNetworkNode(ecu.ShortName, communicationMatrix)
                {
                    BmIdentifier = ecu.ID,
                    J1939NodeInfos = ecu.TryGetJ1939NodeInfo(out var j1939NodeInfos) ? j1939NodeInfos : null
                };
                communicationMatrix.NetworkNodes.Add(ibmnetworkNode);
            }
            return ibmnetworkNode;
        }

        /// <summary>
        /// Returns the controller on the hardware whose Name equals physicalBusAccessId, creating
        /// one whose Name, BmIdentifier and Identifier are all that id. If a controller with that
        /// name exists but is not a BmController, the as cast yields null and a new BmController is
        /// created.
        /// </summary>
        internal static BmController GetOrCreatePhysicalBusAccess(IHardware hardware, string physicalBusAccessId, bool wasUpdatedFromMappingFile)
        {
            // Matching uses Name here, while the collision removal below matches on Identifier.
            var bmController = hardware.Controllers.SingleOrDefault(a => a.Name.Equals(physicalBusAccessId)) as BmController;

            //If Controller is not existent, then create it.
            if (bmController == null)
            {
                bmController = new BmController(hardware, wasUpdatedFromMappingFile)
                {
                    Name = physicalBusAccessId,
                    BmIdentifier = physicalBusAccessId,
                    Identifier = physicalBusAccessId
                };
                // Runs before the new controller is added, so the search for a same-identifier
                // controller cannot find the new one; any existing controller with that identifier
                // is removed and reported first.
                TryToRemoveExistingRtiControllerToPreventCollisionWithBusManagerController(hardware, bmController.Name);
                hardware.Controllers.Add(bmController);
            }
            return bmController;
        }

        /// <summary>
        /// Returns the gateway on the hardware whose BmIdentifier equals the ID of the gateway's
        /// package, creating one named after the package's short name if absent.
        /// </summary>
        internal static IBmFrameGateway GetOrCreateFrameGateway(IHardware hardware, TransformationModel.Model.FrameGateway gateway)
        {
            // A matching gateway that is an IBmFrameGateway but not a BmFrameGateway becomes null
            // through the as cast, which leads to a second gateway being created.
            var bmGateway = hardware.Gateways.OfType<IBmFrameGateway>().SingleOrDefault(a => a.BmIdentifier.Equals(gateway.RefPackage.ID)) as BmFrameGateway;

            //If FrameGateway is not existent, then create it.
            if (bmGateway == null)
            {
                bmGateway = new BmFrameGateway(gateway.RefPackage.ShortName, hardware) { BmIdentifier = gateway.RefPackage.ID };
                hardware.Gateways.Add(bmGateway);
            }

            return bmGateway;
        }

        /// <summary>
        /// Returns the filter under the gateway whose BmIdentifier equals the filter package ID; a
        /// new filter also takes the controller name from the transformed filter.
        /// </summary>
        internal static IBmFrameGatewayFilter GetOrCreateFrameGatewayFilter(IBmFrameGateway mappedGateway, TransformationModel.Model.FrameGatewayFilter gatewayFilter)
        {
            var frameGatewayFilter = mappedGateway.FrameGatewayFilters.SingleOrDefault(a => a.BmIdentifier.Equals(gatewayFilter.RefPackage.ID)) as
                                         BmFrameGatewayFilter;

            // if FrameGatewayFilter is not existend, then create it
            if (frameGatewayFilter == null)
            {
                frameGatewayFilter = new BmFrameGatewayFilter(gatewayFilter.RefPackage.ShortName, mappedGateway) { BmIdentifier = gatewayFilter.RefPackage.ID, ControllerName = gatewayFilter.ControllerName };
                mappedGateway.FrameGatewayFilters.Add(frameGatewayFilter);
            }
            
            return frameGatewayFilter;
        }

        /// <summary>
        /// Keeps one hardware node per bus type under the processor: an existing hardware with the
        /// same BusType is reused, otherwise one is created with a bus-type-specific name. Two
        /// hardwares with the same bus type make SingleOrDefault throw.
        /// </summary>
        internal static IHardware GetOrCreateHardware(IProcessor processor, torneTec.BusNavigator.Data.Model.Bus.Enums.BusType busType)
        {
            var existentHardware = processor.Hardwares.SingleOrDefault(a => a.BusType == busType);

            // If Hardware is not existent, then create it.
            if (existentHardware == null)
            {
                existentHardware = new BmHardware(GetHardwareName(busType), processor)
                {
                    BusType = busType
                };
                processor.Hardwares.Add(existentHardware);
            }
            return existentHardware;
        }

        /// <summary>
        /// Maps a bus type to the hardware name token used for new hardware nodes.
        /// </summary>
        private static string GetHardwareName(torneTec.BusNavigator.Data.Model.Bus.Enums.BusType busType)
        {
            switch (busType)
            {
                case BusType.CAN: return BusManagerSpecificTokens.RtCanHw;
                case BusType.Lin: return BusManagerSpecificTokens.RtLinHw;
                case BusType.Ethernet: return BusManagerSpecificTokens.RtEthernetHw;
                // Any bus type other than CAN, Lin or Ethernet falls back to the CAN hardware
                // name.
                default: return BusManagerSpecificTokens.RtCanHw;
            }
        }

        /// <summary>
        /// Returns the channel under the network node whose BmIdentifier equals the source channel
        /// ID, creating one when absent.
        /// </summary>
        internal static IBmChannel GetOrCreateChannel(IBmNetworkNode networkNode,
            torneTec.Common.BusData.Model.Interfaces.IChannel
                channel)
        {
            // Channels that are not IBmChannel are skipped by the type test before BmIdentifier is
            // read, so only bus-manager channels can match.
            var bmChannel =
                networkNode.Channels.SingleOrDefault(ibmChannel => ibmChannel is IBmChannel
                                                        && ((IBmChannel) ibmChannel).BmIdentifier.Equals(channel.ID)) as
                    IBmChannel;

            //If channel is not existent, then create it.
            if (bmChannel == null)
            {
                // BmIdentifier holds the source channel ID, while the model's ID property receives
                // the short name.
                bmChannel = new BmChannel(channel.ShortName, networkNode)
                {
                    BmIdentifier = channel.ID,
                    ID = channel.ShortName
                };
                networkNode.Channels.Add(bmChannel);
            }
            return bmChannel;
        }

        /// <summary>
        /// Returns the PDU inside a frame whose BmIdentifier equals the IPDU ID; a new PDU takes
        /// its direction from the frame, so only messageType comes from the caller.
        /// </summary>
        internal static IBmMessage GetOrCreatePdu(Data.Model.Bus.Interfaces.IFrame frame,
            torneTec.Common.BusData.Model.Interfaces.IIPDU ipdu, MessageType messageType)
        {
            // Only BmMessage entries can match; the cast of a null SingleOrDefault result stays
            // null and leads to creation.
            var message = (BmMessage)frame.PDUs.SingleOrDefault(ibmMessage =>
                ibmMessage is BmMessage bmMessage && bmMessage.BmIdentifier.Equals(ipdu.ID));

            //Check if the Pdu with this ID already exists.          
            if (message == null)
            {
                message = CreatePduInternal(frame, ipdu, frame.Direction, messageType);
                frame.PDUs.Add(message);
            }
            return message;
        }

        /// <summary>
        /// Returns the PDU on a channel matching both the IPDU ID and the direction, so the same
        /// IPDU used for sending and receiving yields two separate channel messages.
        /// </summary>
        internal static IBmMessage GetOrCreatePdu(IBmChannel channel,
           IIPDU ipdu, Direction direction, torneTec.BusNavigator.Data.Model.Bus.Enums.MessageType messageType)
        {
            var message = (BmMessage)channel.BusMessages.SingleOrDefault(ibmMessage =>
                ibmMessage is BmMessage bmMessage && bmMessage.BmIdentifier.Equals(ipdu.ID) && bmMessage.Direction.Equals(direction));

            //Check if the Pdu with this ID already exists.
            if (message == null)
            {
                message = CreatePduInternal(channel, ipdu, direction, messageType);
                channel.BusMessages.Add(message);
            }
            return message;
        }

        /// <summary>
        /// Returns the Ethernet service on the channel whose BmIdentifier equals the transformed
        /// service Id, creating one if absent.
        /// </summary>
        internal static IBmEthernetService GetOrCreateEthernetService(IBmChannel channel,
            TransformationModel.Model.Ethernet.EthernetService ethernetService)
        {
            var ethService =
                channel.EthernetServices.SingleOrDefault(ibmEthService => ibmEthService is BmEthernetService cbdiBusEthService && cbdiBusEthService.BmIdentifier.Equals(ethernetService.Id))
                    as BmEthernetService;

            // A new service is Provided when the source object is an
            // IProvidedSomeipServiceInstance and Required for any other source type.
            if (ethService == null)
            {
                // if EthernetService has not been found, then create it
                ethService = new BmEthernetService(channel, ethernetService.RefObject.ShortName) { BmIdentifier = ethernetService.Id, ServiceInstanceType = ethernetService.RefObject is IProvidedSomeipServiceInstance ? ServiceInstanceType.Provided : ServiceInstanceType.Required };
                channel.EthernetServices.Add(ethService);
            }
            return ethService;
        }
        
        /// <summary>
        /// Returns the event group under the service whose BmIdentifier equals the transformed
        /// group Id, creating one named after the source object's short name.
        /// </summary>
        internal static IBmEthernetEventGroup GetOrCreateEthernetEventGroup(IBmEthernetService ethService,
            TransformationModel.Model.Ethernet.EthernetEventGroup ethernetEventGroup)
        {
            var ethEventGroup =
                ethService.EthernetEventGroups.SingleOrDefault(ibmEthEventGroup =>
                    ibmEthEventGroup is BmEthernetEventGroup ebmEthEventGroup && ebmEthEventGroup.BmIdentifier.Equals(ethernetEventGroup.Id)) as
                    BmEthernetEventGroup;

            if (ethEventGroup == null)
            {
                // if EthernetEventGroup has not been found, then create it
                ethEventGroup = new BmEthernetEventGroup(ethernetEventGroup.RefObject.ShortName, ethService)
                {
                    BmIdentifier = ethernetEventGroup.Id
                };
                ethService.EthernetEventGroups.Add(ethEventGroup);
            }
            return ethEventGroup;
        }

        /// <summary>
        /// Returns the event under the event group matching the transformed event Id; a new event
        /// gets its serialization type from ConverterHelper based on the source event.
        /// </summary>
        internal static IBmEthernetEvent GetOrCreateEthernetEvent(IBmEthernetEventGroup ethEventGroup,
           TransformationModel.Model.Ethernet.EthernetEvent ethernetEvent)
        {
            var bmEthEvent =
                ethEventGroup.EthernetEvents.SingleOrDefault(ibmEthEvent =>
                    ibmEthEvent is BmEthernetEvent ebmEthEvent && ebmEthEvent.BmIdentifier.Equals(ethernetEvent.Id)) as BmEthernetEvent;

            if (bmEthEvent == null)
            {
                // if EthernetEvent has not been found, then create it
                bmEthEvent = new BmEthernetEvent(ethernetEvent.RefObject.ShortName, ethEventGroup)
                {
                    BmIdentifier = ethernetEvent.Id,
                    EventType = ConverterHelper.GetEventSerializationType(ethernetEvent.RefObject)
                };
                ethEventGroup.EthernetEvents.Add(bmEthEvent);
            }
            return bmEthEvent;
        }

        /// <summary>
        /// Returns the method under the service whose BmIdentifier equals the transformed method
        /// Id, creating it when absent.
        /// </summary>
        internal static IBmEthernetMethod GetOrCreateEthernetMethod(IBmEthernetService ethService,
           TransformationModel.Model.Ethernet.EthernetMethod ethernetMethod)
        {
            var bmEthMethod =
                ethService.EthernetMethods.SingleOrDefault(ibmEthMethod =>
                    ibmEthMethod is BmEthernetMethod ebmEthMethod && ebmEthMethod.BmIdentifier.Equals(ethernetMethod.Id)) as BmEthernetMethod;

            if (bmEthMethod == null)
            {
                // if EthernetMethod has not been found, then create it
                bmEthMethod = new BmEthernetMethod(ethernetMethod.RefObject.ShortName, ethService) { BmIdentifier = ethernetMethod.Id };
                ethService.EthernetMethods.Add(bmEthMethod);
            }
            return bmEthMethod;
        }

        /// <summary>
        /// Returns the method argument with the given Id, creating a top-level parameter of the
        /// method whose direction comes from the argument's own ParameterDirectionType.
        /// </summary>
        internal static IBmEthernetParameter GetOrCreateEthernetMethodArgument(IBmEthernetMethod ethMethod, TransformationModel.Model.Ethernet.EthernetDataTypeElementBase ethernetMethodArgument)
        {
            var ebmEthParam =
                ethMethod.EthernetParameters.SingleOrDefault(ibmEthParam =>
                    ibmEthParam is BmEthernetParameter ebmEthParam && ebmEthParam.BmIdentifier.Equals(ethernetMethodArgument.Id)) as BmEthernetParameter;

            if (ebmEthParam == null)
            {
                // Array properties join the dimensions with no separator and pass their count
                // separately; for dimensions 2 and 3 the text is "23" and the count is 2. Method
                // arguments are never flagged as signal groups.
                ebmEthParam = new BmEthernetParameter(ethernetMethodArgument.ShortName, ethMethod, ethernetMethodArgument.Id, ethernetMethodArgument.ParameterDirectionType, ethernetMethodArgument.EthernetDataTypeCategory,
                    new ArrayDataTypeProperties(string.Join(string.Empty, ethernetMethodArgument.ArrayDimensions), ethernetMethodArgument.ArrayDimensions.Count,
                        ethernetMethodArgument.ArraySizeSemantic, ethernetMethodArgument.ArrayElementType), false);
                ethMethod.EthernetParameters.Add(ebmEthParam);
            }
            return ebmEthParam;
        }

        /// <summary>
        /// Returns or creates a nested parameter inside another parameter; unlike method arguments,
        /// the direction comes from the parameterType argument, so callers pass the parent's
        /// direction down the tree.
        /// </summary>
        internal static IBmEthernetParameter GetOrCreateEthernetParameter(IBmEthernetParameter ethParameter, TransformationModel.Model.Ethernet.EthernetDataTypeElementBase ethernetDataTypeElement, ParameterType parameterType)
        {
            var ebmEthParam =
                ethParameter.Parameters.SingleOrDefault(ibmEthParam =>
                    ibmEthParam is BmEthernetParameter ebmEthParam && ebmEthParam.BmIdentifier.Equals(ethernetDataTypeElement.Id)) as BmEthernetParameter;

            if (ebmEthParam == null)
            {
                ebmEthParam = new BmEthernetParameter(ethernetDataTypeElement.ShortName, ethParameter, ethernetDataTypeElement.Id, parameterType, ethernetDataTypeElement.EthernetDataTypeCategory,
                    new ArrayDataTypeProperties(string.Join(string.Empty, ethernetDataTypeElement.ArrayDimensions), ethernetDataTypeElement.ArrayDimensions.Count,
                        ethernetDataTypeElement.ArraySizeSemantic, ethernetDataTypeElement.ArrayElementType), false);
                ethParameter.Parameters.Add(ebmEthParam);
            }
            return ebmEthParam;
        }

        /// <summary>
        /// Returns or creates a top-level parameter of an Ethernet event; only here can a parameter
        /// be flagged as a signal group.
        /// </summary>
        internal static IBmEthernetParameter GetOrCreateEthernetRootParameter(IBmEthernetEvent ethEvent, TransformationModel.Model.Ethernet.EthernetDataTypeElementBase ethernetDataTypeElement, ParameterType parameterType)
        {
            var ebmEthParam =
                ethEvent.EthernetParameters.SingleOrDefault(ibmEthParam =>
                    ibmEthParam is BmEthernetParameter ebmEthParam && ebmEthParam.BmIdentifier.Equals(ethernetDataTypeElement.Id)) as BmEthernetParameter;

            // The signal-group flag is true only for COM-serialized elements that report
            // IsSignalGroup; every other element type leaves it false.
            var isSignalGroup = false;
            if (ethernetDataTypeElement is TransformationModel.Model.Ethernet.EthernetDataTypeElementComSerialized ethDataTypeElementComSerialized)
            {
                isSignalGroup = ethDataTypeElementComSerialized.IsSignalGroup;
            }

            // The flag is computed before the lookup but used only when a new parameter is built;
            // an existing parameter keeps its flag.
            if (ebmEthParam == null)
            {
                ebmEthParam = new BmEthernetParameter(ethernetDataTypeElement.ShortName, ethEvent, ethernetDataTypeElement.Id, parameterType, ethernetDataTypeElement.EthernetDataTypeCategory,
                    new ArrayDataTypeProperties(string.Join(string.Empty, ethernetDataTypeElement.ArrayDimensions), ethernetDataTypeElement.ArrayDimensions.Count,
                        ethernetDataTypeElement.ArraySizeSemantic, ethernetDataTypeElement.ArrayElementType), isSignalGroup);
                ethEvent.EthernetParameters.Add(ebmEthParam);
            }
            return ebmEthParam;
        }

        /// <summary>
        /// Maps a source argument direction to a parameter type: In gives Input, InOut gives InOut,
        /// and every other value, including Out, gives Output.
        /// </summary>
        internal static ParameterType GetParameterDirection(torneTec.Common.BusData.Model.Interfaces.EArgumentDirection paramDirection)
        {
            if (paramDirection == torneTec.Common.BusData.Model.Interfaces.EArgumentDirection.In)
            {
                return ParameterType.Input;
            }
            if (paramDirection == torneTec.Common.BusData.Model.Interfaces.EArgumentDirection.InOut)
            {
                return ParameterType.InOut;
            }
            return ParameterType.Output;
        }

        /// <summary>
        /// Builds a new PDU without adding it; both GetOrCreatePdu overloads add the result to
        /// their own collection. The parent must sit below an IHardware, because the protocol type
        /// is taken from that hardware's bus type.
        /// </summary>
        private static BmMessage CreatePduInternal(IBnNamedObject parent, IIPDU ipdu, Direction direction, MessageType messageType)
        {
            BmMessage pdu;
            // General-purpose N_USData PDUs get the BmGeneralPurposeMessage subtype, which is the
            // type that carries global time domains; all other message types get a plain
            // BmMessage.
            if (messageType == MessageType.GeneralPurpose_N_USData)
            {
                pdu = new BmGeneralPurposeMessage(ipdu.ShortName, parent);
            }
            else
            {
                pdu = new BmMessage(ipdu.ShortName, parent);
            }

            // Secured and container information come from ConverterHelper, which decides from the
            // IPDU whether each one is needed.
            pdu.SecuredIPduInfo = ConverterHelper.CreateSecuredIPduInfoIfNeeded(ipdu);
            pdu.ContainerPduInfo = ConverterHelper.CreateContainerPduInfoIfNeeded(ipdu);
            pdu.BmIdentifier = ipdu.ID;
            pdu.Configured = true;
            pdu.Direction = direction;
            pdu.ProtocolType = ConfigurationHelper.ToProtocolType(parent.GetParent<IHardware>().BusType);
            pdu.MessageType = messageType;
            // The source payload length is a bit count and is converted to bytes; when it is not
            // set the length is 0.
            pdu.Length = ipdu.PayloadLength_isSet ? (int)ConverterHelper.ConvertBitCountToByteCount(ipdu.PayloadLength) : 0;
            return pdu;
        }

        /// <summary>
        /// Returns the frame on the channel whose BmIdentifier, direction, name and frame ID all
        /// equal those of the source frame and its triggering; a difference in any one of these
        /// creates a separate frame.
        /// </summary>
        internal static IBmFrame GetOrCreateFrame(IBmChannel channel,
            Frame transformedFrame, torneTec.BusNavigator.Data.Model.Bus.Enums.Direction direction)
        {
            torneTec.Common.BusData.Model.Interfaces.IFrame cbdiFrame = transformedFrame.RefObject;
            // The frame ID comes from the frame triggering, so one source frame triggered with two
            // identifiers becomes two model frames.
            long frameIdentifier = transformedFrame.FrameTriggering.RefObject.Identifier;
            var bmFrame =
                channel.Frames.SingleOrDefault(ibmFrame =>
                    ibmFrame is IBmFrame bmFrame &&
                    bmFrame.BmIdentifier.Equals(cbdiFrame.ID) && bmFrame.Direction == direction &&
                    bmFrame.Name.Equals(cbdiFrame.ShortName) && bmFrame.ID == frameIdentifier)
                    as IBmFrame;

            //Check if the Frame with this ID already exists.           
            if (bmFrame == null)
            {
                // Stays null for non-J1939 frames and also when splitting the identifier fails,
                // because the Try result is not checked.
                torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939.IJ1939ConnectionInfo j1939ConnectionInfo = null;

                // This is for J1939 CAN only
                if (transformedFrame.IsJ1939)
                {
                    //Split the 29 bits of CAN ID to other fields for J1939 CAN
                    TryCreateJ1939ConnectionInfo(frameIdentifier, out j1939ConnectionInfo);
                }

                // The long identifier is narrowed to uint for the model ID, and the byte length is
                // taken directly from the frame's PayloadLength.
                bmFrame = new BmFrame(transformedFrame.RefObject.ShortName, channel)
                {
                    BmIdentifier = cbdiFrame.ID,
                    ID = (uint)frameIdentifier,
                    ByteLength = (uint)transformedFrame.RefObject.PayloadLength,
                    Direction = direction,
                    CanMessageFormat = EvaluateMessageFormat(transformedFrame.FrameTriggering.RefObject),
                    J1939ConnectionInfo = j1939ConnectionInfo
                };
                channel.Frames.Add(bmFrame);
            }

            return bmFrame;
        }

        /// <summary>
        /// Splits a CAN identifier into J1939 priority, PGN, destination address, PDU format and
        /// PDU-specific parts via J1939Utility; returns false with a null output when the split
        /// fails.
        /// </summary>
        private static bool TryCreateJ1939ConnectionInfo(long identifier, out IJ1939ConnectionInfo j1939ConnectionInfo)
        {
            // The identifier is narrowed to uint before splitting, and the byte destination
            // address is widened to uint for the connection info.
            if (J1939Utility.TrySplitJ1939CanId((uint)identifier, out byte priority,
                out uint pgn, out byte destinationAddress, out PduFormat pduFormat,
                out uint pduSpecific))
            {
                j1939ConnectionInfo = new J1939ConnectionInfo(priority, pgn, (uint)destinationAddress,
                    pduFormat, pduSpecific);
                return true;
            }

            j1939ConnectionInfo = null;
            return false;
        }

        /// <summary>
        /// Looks for a TX-BIT-RATE-SWITCH entry in the triggering's admin data and returns true
        /// only when it exists and parses as a boolean, putting the parsed value in the output.
        /// </summary>
        private static bool TryGetTxBitRateSwitch(torneTec.Common.BusData.Model.Interfaces.ICANFrameTriggering frameTriggering, out bool txBitRateSwitch)
        {
            var isGidPresent = false;
            txBitRateSwitch = false;

            // The null-conditional chain lets missing admin data or a missing group list end in
            // null instead of throwing.
            var specialDataGroup = frameTriggering.AdminData?.SpecialDataGroups?.FirstOrDefault(c => c.GID == "TX-BIT-RATE-SWITCH");

            if (specialDataGroup is not null)
            {
                var specialDataElement = specialDataGroup.SpecialDataElements?.FirstOrDefault(c => c.GID == "TX-BIT-RATE-SWITCH");
                // bool.TryParse accepts "true" or "false" in any letter case; other text leaves
                // the output false and the method returns false.
                if (specialDataElement is not null
                    && specialDataElement.Content_isSet
                    && bool.TryParse(specialDataElement.Content, out txBitRateSwitch))
                {
                    isGidPresent = true;
                }
            }

            return isGidPresent;
        }


        /// <summary>
        /// Picks the CAN message format of a frame from its triggering. Only CAN triggerings with
        /// both extended addressing and TX behavior set are evaluated; everything else becomes
        /// BaseCAN.
        /// </summary>
        private static MessageFormat EvaluateMessageFormat(IFrameTriggering frameTriggering)
        {
            if (frameTriggering is ICANFrameTriggering canFrameTriggering &&
                canFrameTriggering.ExtendedAddressing_isSet &&
                canFrameTriggering.CanFrameTxBehavior_isSet)
            {
                var isExtended = canFrameTriggering.ExtendedAddressing;

                // For CAN FD, the bit-rate-switch flag from admin data takes precedence over the
                // triggering's own TxBitRateSwitch property.
                if (canFrameTriggering.CanFrameTxBehavior == ECanFrameTxBehavior.Canfd)
                {
                    if (!TryGetTxBitRateSwitch(canFrameTriggering, out var txBitRateSwitch))
                    {
                        txBitRateSwitch = canFrameTriggering.TxBitRateSwitch;
                    }

                    // The FD result follows addressing and bit-rate switching: extended with
                    // switching gives CanFdExtendedBrs, extended without gives CanFdExtendedNoBrs,
                    // and base addressing gives FdBaseBrs or FdBaseNoBrs.
                    if (isExtended)
                    {
                        if (!txBitRateSwitch)
                        {
                            return MessageFormat.CanFdExtendedNoBrs;
                        }

                        return MessageFormat.CanFdExtendedBrs;
                    }

                    if (!txBitRateSwitch)
                    {
                        return MessageFormat.FdBaseNoBrs;
                    }

                    return MessageFormat.FdBaseBrs;
                }

                // Classic CAN gives BaseCAN or CanExtended according to addressing; any other TX
                // behavior value falls through to the BaseCAN default.
                if (canFrameTriggering.CanFrameTxBehavior == ECanFrameTxBehavior.Can)
                {
                    if (!isExtended)
                    {
                        return MessageFormat.BaseCAN;
                    }

                    return MessageFormat.CanExtended;
                }
            }

            // default value
            return MessageFormat.BaseCAN;
        }

        /// <summary>
        /// Returns the sub-PDU of a message whose BmIdentifier equals the source PDU ID; a new
        /// sub-PDU copies the parent's direction and protocol type and stores the transformed
        /// switch code.
        /// </summary>
        internal static IBmMessage GetOrCreateSubPdu(IBmMessage message, Pdu transformedSubPdu, MessageType messageType)
        {
            var subBmMessage = message.SubPDUs.SingleOrDefault(ibmMessage =>
                    ibmMessage is IBmMessage bmMessage && bmMessage.BmIdentifier.Equals(transformedSubPdu.RefObject.ID))
                as IBmMessage;

            //Check if the Pdu with this ID already exists.           
            if (subBmMessage == null)
            {
                // Length is converted from the bit count to bytes and is 0 when unset; the switch
                // code is cast to int.
                subBmMessage = new BmMessage(transformedSubPdu.RefObject.ShortName, message)
                {
                    BmIdentifier = transformedSubPdu.RefObject.ID,
                    Configured = true,
                    Direction = message.Direction,
                    MessageType = messageType,
                    ProtocolType = message.ProtocolType,
                    Length = transformedSubPdu.RefObject.PayloadLength_isSet ? (int)ConverterHelper.ConvertBitCountToByteCount(transformedSubPdu.RefObject.PayloadLength) : 0,
                    ContainerPduInfo = ConverterHelper.CreateContainerPduInfoIfNeeded(transformedSubPdu.RefObject),
                    SecuredIPduInfo = ConverterHelper.CreateSecuredIPduInfoIfNeeded(transformedSubPdu.RefObject),
                    SwitchCode = (int)transformedSubPdu.SwitchCode
                };
                message.SubPDUs.Add(subBmMessage);
            }

            return subBmMessage;
        }

        #region SignalStuffIntern

        /// <summary>
        /// Gets or creates the physical signal in a signal group and then fills its decoding
        /// information from the source signal, its switch code and, when set, its layout.
        /// </summary>
        internal static IBmPhysicalSignal GetOrCreateSignal(IBmSignalGroup signalGroup,
            Signal signal)
        {
            var signalInstance = signal.SignalInstance;
            var physicalSignals = signalGroup.PhysicalSignals;
            var physicalSignal = GetOrCreatePhysicalSignal(signalGroup, signal.RefObject, physicalSignals);

            // Decoding information is filled on every call, also for an already existing signal,
            // but only when the source is an IISignal.
            if (signal.RefObject is IISignal isignal)
            {
                SignalDecodingInfoCreator.FillDecodingInfoOfPhysicalSignal(
                    ref physicalSignal, isignal, signal.SwitchCode, signalInstance.Layout_isSet ? signalInstance.Layout : (LayoutStruct?)null);
            }

            return physicalSignal;
        }

        /// <summary>
        /// Same as the signal-group overload, but the physical signal is looked up and created
        /// directly under a message.
        /// </summary>
        internal static IBmPhysicalSignal GetOrCreateSignal(Data.Model.Bus.Interfaces.IMessage message, Signal signal)
        {
            var signalInstance = signal.SignalInstance;
            var physicalSignals = message.PhysicalSignals;
            var physicalSignal = GetOrCreatePhysicalSignal(message, signal.RefObject, physicalSignals);

            if (signal.RefObject is IISignal isignal)
            {
                SignalDecodingInfoCreator.FillDecodingInfoOfPhysicalSignal(
                    ref physicalSignal, isignal, signal.SwitchCode, signalInstance.Layout_isSet ? signalInstance.Layout : (LayoutStruct?)null);
            }

            return physicalSignal;
        }

        /// <summary>
        /// Creates a multiplexer switch signal under the message if none with the same ID exists;
        /// unlike the other signal methods, decoding information is filled only on creation and
        /// nothing is returned.
        /// </summary>
        internal static void GetOrCreateMuxSignal(Data.Model.Bus.Interfaces.IMessage message, MuxSignal muxSignal)
        {
            var physicalSignals = message.PhysicalSignals;

            var bmMuxPhysSignal = physicalSignals.SingleOrDefault(ibmPhysicalSignal =>
                        ibmPhysicalSignal is IBmPhysicalSignal bmPhysicalSignal &&
                        bmPhysicalSignal.BmIdentifier.Equals(muxSignal.RefObject.ID)) as
                    IBmPhysicalSignal;

            //Check if the Physical signal with this ID already exists. If not then create a new one           
            if (bmMuxPhysSignal == null)
            {
                // The signal is added to the collection before its decoding information is filled.
                bmMuxPhysSignal = new BmPhysicalSignal(muxSignal.RefObject.ShortName, message)
                {
                    BmIdentifier = muxSignal.RefObject.ID,
                };
                physicalSignals.Add(bmMuxPhysSignal);

                SignalDecodingInfoCreator.FillDecodingInfoFromMuxSwitch(muxSignal.RefObject, ref bmMuxPhysSignal);
            }
        }

        /// <summary>
        /// Looks up a physical signal by BmIdentifier in the given collection and, if absent,
        /// creates an array or plain signal under the given parent and adds it there.
        /// </summary>
        private static IBmPhysicalSignal GetOrCreatePhysicalSignal(IBnObject message, IISignalBase signalBase,
            IPhysicalSignals physicalSignals)
        {
            var bmPhysicalSignal =
                physicalSignals.SingleOrDefault(ibmPhysicalSignal =>
                        ibmPhysicalSignal is IBmPhysicalSignal bmPhysicalSignal &&
                        bmPhysicalSignal.BmIdentifier.Equals(signalBase.ID)) as
                    IBmPhysicalSignal;

            //Check if the Physical signal with this ID already exists. If not then create a new one           
            if (bmPhysicalSignal == null)
            {
                // Creating a new signal requires signalBase to be an IISignal; the direct cast
                // throws InvalidCastException otherwise.
                if (((IISignal)signalBase).IsArrayType)
                {
                    // Array signals also record NumberOfBytes, computed from the signal's bit
                    // length and base data type.
                    bmPhysicalSignal = new BmPhysicalArraySignal(signalBase.ShortName, message)
                    {
                        BmIdentifier = signalBase.ID,
                        NumberOfBytes = GetNumberOfBytes((signalBase as IISignal)!)
                    };
                }
                else
                {
                    bmPhysicalSignal = new BmPhysicalSignal(signalBase.ShortName, message)
                    {
                        BmIdentifier = signalBase.ID
                    };
                }
                physicalSignals.Add(bmPhysicalSignal);
            }

            return bmPhysicalSignal;
        }

        /// <summary>
        /// Divides the signal's bit length by an element width chosen from the coded base data
        /// type, using integer division.
        /// </summary>
        internal static long GetNumberOfBytes(torneTec.Common.BusData.Model.Interfaces.IISignal signal)
        {
            // Types not listed in the switch keep a width of 1, so the result equals the bit
            // length.
            long bits = 1;

            // Example: a Real signal with a bit length of 128 uses width 32 and yields 4; a Binary
            // signal of 20 bits uses width 8 and yields 2, since the remainder is dropped.
            switch (signal.Coding.CodedType.BaseDataType)
            {
                case torneTec.Common.BusData.Model.Interfaces.EDataType.Binary:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.A_ASCIISTRING:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.Ascii16:
                    bits = 8;
                    break;
                case torneTec.Common.BusData.Model.Interfaces.EDataType.BitArray16:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.Unicode2:
                    bits = 16;
                    break;
                case torneTec.Common.BusData.Model.Interfaces.EDataType.BitArray32:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.Real:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.SignedFixed:
                    bits = 32;
                    break;
                case torneTec.Common.BusData.Model.Interfaces.EDataType.BitArray64:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.ExtReal:
                case torneTec.Common.BusData.Model.Interfaces.EDataType.UnsignedFixed:
                    bits = 64;
                    break;
            }

            return signal.BitLength / bits;
        }

        #endregion SignalStuffIntern

        /// <summary>
        /// Returns the signal group of the message whose BmIdentifier equals the source ID,
        /// creating it if absent; duplicate identifiers in the message's groups make
        /// SingleOrDefault throw.
        /// </summary>
        internal static IBmSignalGroup GetOrCreateSignalGroup(IBmMessage message,
            torneTec.Common.BusData.Model.Interfaces.IISignalBase signalBase)
        {
            var existentSignalGroup = message.SignalGroups.SingleOrDefault(ibmSignalGroup =>
                ibmSignalGroup.BmIdentifier.Equals(signalBase.ID));

            //Check if the signal group with the given id already exists. If not then create a new one
            if (existentSignalGroup == null)
            {
                existentSignalGroup = new BmSignalGroup(signalBase.ShortName, message)
                {
                    BmIdentifier = signalBase.ID
                };


                message.SignalGroups.Add(existentSignalGroup);
            }

            return existentSignalGroup;
        }

        /// <summary>
        /// Returns the communication controller under the network node matching the source
        /// controller ID, creating it named after the source short name if absent.
        /// </summary>
        internal static IBmCommunicationController GetOrCreateCommunicationController(IBmNetworkNode networkNode, torneTec.Common.BusData.Model.Interfaces.ICommunicationController ecuController)
        {
            var existentCommunicationController =
                networkNode.CommunicationControllers.SingleOrDefault(
                    ibmCommunicationController =>
                        ibmCommunicationController.BmIdentifier.Equals(ecuController.ID));

            //Check if the CommunicationController with the given id already exists. If not then create a new one
            if (existentCommunicationController == null)
            {
                existentCommunicationController = new BmCommunicationController(ecuController.ShortName, networkNode)
                {
                    BmIdentifier = ecuController.ID,
                };
                networkNode.CommunicationControllers.Add(existentCommunicationController);
            }

            return existentCommunicationController;
        }

        /// <summary>
        /// Returns the global time domain of a general-purpose PDU matching the source ID; a new
        /// domain also copies the source DomainId.
        /// </summary>
        internal static IBmGlobalTimeDomain GetOrCreateGlobalTimeDomain(IBmGeneralPurposeMessage pdu, IGlobalTimeDomain refObject)
        {
            var bmGlobalTimeDomain = pdu.GlobalTimeDomains.SingleOrDefault(a => a.BmIdentifier.Equals(refObject.ID));

            if (bmGlobalTimeDomain == null)
            {
                bmGlobalTimeDomain = new BmGlobalTimeDomain(refObject.ShortName, pdu) { BmIdentifier = refObject.ID, DomainId = refObject.DomainId };
                pdu.GlobalTimeDomains.Add(bmGlobalTimeDomain);
            }
            return bmGlobalTimeDomain;
        }

        /// <summary>
        /// Returns the channel's Ethernet time domain matching the time master's source ID,
        /// creating it with the Master role when absent.
        /// </summary>
        internal static IBmEthernetGlobalTimeDomain GetOrCreateEthernetGlobalTimeMaster(IBmChannel channel, TransformationModel.Model.Ethernet.EthernetTimeMaster globalTimeDomain)
        {
            var bmGlobalTimeDomain = channel.EthernetGlobalTimeDomains.SingleOrDefault(element => element.BmIdentifier.Equals(globalTimeDomain.RefObject.ID));

            if (bmGlobalTimeDomain == null)
            {
                bmGlobalTimeDomain = new BmEthernetGlobalTimeDomain(globalTimeDomain.RefObject.ShortName, channel) { BmIdentifier = globalTimeDomain.RefObject.ID, Role = GlobalTimeDomainRole.Master };
                channel.EthernetGlobalTimeDomains.Add(bmGlobalTimeDomain);
            }
            return bmGlobalTimeDomain;
        }

        /// <summary>
        /// Like the master variant but creates the domain with the Slave role; both variants share
        /// one collection keyed only by ID, so an existing domain is returned with whatever role it
        /// already has.
        /// </summary>
        internal static IBmEthernetGlobalTimeDomain GetOrCreateEthernetGlobalTimeSlave(IBmChannel channel, TransformationModel.Model.Ethernet.EthernetTimeSlave globalTimeDomain)
        {
            var bmGlobalTimeDomain = channel.EthernetGlobalTimeDomains.SingleOrDefault(element => element.BmIdentifier.Equals(globalTimeDomain.RefObject.ID));

            if (bmGlobalTimeDomain == null)
            {
                bmGlobalTimeDomain = new BmEthernetGlobalTimeDomain(globalTimeDomain.RefObject.ShortName, channel) { BmIdentifier = globalTimeDomain.RefObject.ID, Role = GlobalTimeDomainRole.Slave };
                channel.EthernetGlobalTimeDomains.Add(bmGlobalTimeDomain);
            }
            return bmGlobalTimeDomain;
        }

        /// <summary>
        /// Removes the first controller on the hardware whose Identifier equals the given name and,
        /// if a message handler is available, reports that item as not imported using the removed
        /// controller's identifier.
        /// </summary>
        internal static void TryToRemoveExistingRtiControllerToPreventCollisionWithBusManagerController(IHardware hardware, string busManagerControllerName)
        {
            var rtiControllerWithSameNameAsBusManagerController =
                GetRtiControllerWithSameNameAsBusManagerController(hardware, busManagerControllerName);

            // Nothing is removed or reported when no controller has that identifier.
            if (rtiControllerWithSameNameAsBusManagerController != null)
            {
                hardware.Controllers.Remove(rtiControllerWithSameNameAsBusManagerController);

                var messageHandler = MessageHandlerFactory.CreateMessageHandler(
                    71,
                    0,
                    "BusNavigator");
                // The factory result may be null; the removal still takes effect even when no
                // message is submitted.
                if (messageHandler != null)
                {
                    messageHandler.SubmitMessage(
                        new IDS_ITEM_NOT_IMPORTED(rtiControllerWithSameNameAsBusManagerController.Identifier));
                }
            }
        }

        /// <summary>
        /// Returns the first controller whose Identifier equals the name using ordinal string
        /// equality, or null; unlike the lookups elsewhere, duplicates do not throw, and only the
        /// first match is returned.
        /// </summary>
        internal static IController GetRtiControllerWithSameNameAsBusManagerController(IHardware hardware,
            string busManagerControllerName)
        {
            return hardware
                .Controllers
                .Where(controller => controller.Identifier == busManagerControllerName)
                .FirstOrDefault();
        }
    }
}
