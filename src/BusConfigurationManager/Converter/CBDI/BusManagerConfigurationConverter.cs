/*
 * Builds a bus-manager object model from a CBDI bus configuration. Convert first creates a fresh
 * BmBusConfiguration and attaches to the processor the features of every instance that references
 * "BUS-CONFIGURATION". It then runs a ModelTransformer over the bus access requests and a
 * ConfiguredInstanceMapper over the instances, both given the same cache. Finally it walks the
 * transformer's hardware tree down through controllers, clusters, nodes and channels to frames,
 * PDUs, signals and Ethernet services, calling a BusModelCreator GetOrCreate method at each level.
 * Every feature list goes through AddConfigurationInfoToElement, which reads the
 * busManagerBusConfiguration field, so Convert must set that field before any mapping runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.BusData.Model.Interfaces;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.Ethernet;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Bus.Interfaces.BusManager;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;
using Direction = torneTec.BusNavigator.Data.Model.Bus.Enums.Direction;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    /// <summary>
    /// Holds one data model, processor and error service for its lifetime, but replaces the bus
    /// configuration on each Convert call, so one instance should not run two conversions at the
    /// same time.
    /// </summary>
    internal class BusManagerConfigurationConverter
    {
        /// <summary>
        /// Source model handed to the ModelTransformer; this class does not read it directly.
        /// </summary>
        private readonly IModel cbdiDataModel;
        /// <summary>
        /// Root of the object model: hardware is created beneath it, and it also receives
        /// instance-level features when it implements IBmFeatureSupport.
        /// </summary>
        private readonly IProcessor processor;
        private readonly IErrorMessageService errorMessageService;

        /// <summary>
        /// Set at the start of Convert and passed to every BmFeature created afterwards, so
        /// features built in one call all point to the same configuration object.
        /// </summary>
        private IBmBusConfiguration busManagerBusConfiguration;

        internal BusManagerConfigurationConverter(IModel cbdiDataModel, IProcessor processor, IErrorMessageService errorMessageService)
        {
            this.cbdiDataModel = cbdiDataModel;
            this.processor = processor;
            this.errorMessageService = errorMessageService;
        }

        /// <summary>
        /// The order of steps matters: the field must be set before features are added, and the
        /// instance mapper runs only after the transformer has filled the shared cache.
        /// </summary>
        internal void Convert(BusConfiguration busConfiguration)
        {
            busManagerBusConfiguration = new BmBusConfiguration(busConfiguration.Name);

            // The match is an exact, case-sensitive string comparison on DEST, and an instance
            // qualifies if any one of its references matches. The query is lazy, so it is
            // evaluated in the loop below.
            var instancesWithBusConfConfiguredInstances = busConfiguration.Configuration.Instances.Where(a => a.References.Any(b => b.DEST == "BUS-CONFIGURATION"));

            foreach (var configuredInstance in instancesWithBusConfConfiguredInstances)
            {
                // If the processor does not implement IBmFeatureSupport, the cast yields null and
                // AddConfigurationInfoToElement adds nothing.
                AddConfigurationInfoToElement(processor as IBmFeatureSupport, configuredInstance.Features);
            }

            // The same cache instance goes to both the transformer and the instance mapper, so the
            // mapper can work with what the transformation stored.
            ITransformerCache cache = new TransformerCache();

            ModelTransformer transformer = new ModelTransformer(cbdiDataModel, cache, errorMessageService);
            transformer.DoTransform(busConfiguration.Configuration.BusAccessRequests, busConfiguration.WasUpdatedFromMappingFile);

            ConfiguredInstanceMapper configuredInstanceMapper = new ConfiguredInstanceMapper(cache);
            configuredInstanceMapper.HandleConfiguredInstancesForSemantics(busConfiguration.Configuration.Instances);

            // Only data from the transformer's HardwareList reaches the object model; this step
            // depends on DoTransform having run first.
            TransferTransformationModelToObjectModel(transformer);
        }

        /// <summary>
        /// For each transformed hardware entry, it gets or creates processor hardware by bus type
        /// alone, transfers the frame gateways first and then each physical bus access under that
        /// same hardware.
        /// </summary>
        private void TransferTransformationModelToObjectModel(ModelTransformer transformer)
        {
            foreach (var hardware in transformer.HardwareList)
            {
                IHardware processorHardware = BusModelCreator.GetOrCreateHardware(processor, hardware.BusType);

                TransferFrameGatewayToObjectModel(hardware, processorHardware);

                foreach (var physicalBusAccess in hardware.PhysicalBusAccesses)
                {
                    TransferHardwareToObjectModel(processorHardware, physicalBusAccess);
                }
            }
        }

        /// <summary>
        /// Gets or creates each frame gateway and its filters under the given hardware and attaches
        /// their features. Because the Configured flags are ORed in, an element that is already
        /// configured stays configured even when this source marks it false.
        /// </summary>
        private void TransferFrameGatewayToObjectModel(Hardware transformerHardware, IHardware hardware)
        {
            foreach (var transformedFgw in transformerHardware.FrameGateways)
            {
                IBmFrameGateway busManagerFrameGateway = BusModelCreator.GetOrCreateFrameGateway(hardware, transformedFgw);
                busManagerFrameGateway.IsConfigured |= transformedFgw.Configured;

                AddConfigurationInfoToElement(busManagerFrameGateway as IBmFeatureSupport, transformedFgw.Features);

                foreach (var transformedFgwFilter in transformedFgw.FrameGatewayFilters)
                {
                    var busManagerFrameGatewayFilter = BusModelCreator.GetOrCreateFrameGatewayFilter(busManagerFrameGateway, transformedFgwFilter);
                    busManagerFrameGatewayFilter.IsConfigured |= transformedFgwFilter.Configured;

                    AddConfigurationInfoToElement(busManagerFrameGatewayFilter as IBmFeatureSupport, transformedFgwFilter.Features);
                }
            }
        }

        /// <summary>
        /// Walks one physical bus access depth-first: cluster, then network node, communication
        /// controller and channel. Each channel's frames, PDUs, Ethernet services, time masters and
        /// time slaves are then mapped in that order. Each level gets or creates its object-model
        /// counterpart, ORs in the Configured flag and, where that level carries features, attaches
        /// them.
        /// </summary>
        private void TransferHardwareToObjectModel(IHardware hardware, PhysicalBusAccess transformedPhysicalBusAccess)
        {
            // The mapping-file flag is passed through so the created controller can record where
            // it came from.
            BmController physicalBusAccess = BusModelCreator.GetOrCreatePhysicalBusAccess(hardware, transformedPhysicalBusAccess.Id, transformedPhysicalBusAccess.WasUpdatedFromMappingFile);
            physicalBusAccess.IsConfigured |= transformedPhysicalBusAccess.Configured;

            foreach (var transformedCluster in transformedPhysicalBusAccess.Clusters)
            {
                IBmCommunicationMatrix cluster = BusModelCreator.GetOrCreateCluster(physicalBusAccess, transformedCluster);

                AddConfigurationInfoToElement(cluster as IBmFeatureSupport, transformedCluster.Features);
                // Here features are attached before IsConfigured is set, the reverse of the other
                // levels. No step below depends on this order.
                cluster.IsConfigured |= transformedCluster.Configured;

                foreach (var transformedNetworkNode in transformedCluster.NetworkNodes)
                {
                    IBmNetworkNode busManagerNetworkNode = BusModelCreator.GetOrCreateNetworkNode(cluster, transformedNetworkNode.RefObject);
                    // Network nodes carry no features of their own in this walk, only the
                    // configured flag.
                    busManagerNetworkNode.IsConfigured |= transformedNetworkNode.Configured;

                    foreach (var communicationController in transformedNetworkNode.CommunicationController)
                    {
                        IBmCommunicationController busManagerCommunicationController = BusModelCreator.GetOrCreateCommunicationController(busManagerNetworkNode,
                            communicationController.RefObject);
                        AddConfigurationInfoToElement(busManagerCommunicationController as IBmFeatureSupport, communicationController.Features);
                        busManagerCommunicationController.IsConfigured |= communicationController.Configured;

                        foreach (var transformedChannel in communicationController.Channels)
                        {
                            // The channel is looked up through the network node rather than the
                            // controller, so channels from several controllers of one node share
                            // the node as their parent.
                            IBmChannel channel= BusModelCreator.GetOrCreateChannel(busManagerNetworkNode, transformedChannel.RefObject);
                            channel.IsConfigured |= transformedChannel.Configured;

                            foreach (var transformedFrame in transformedChannel.Frames)
                            {
                                // An ECU port whose RefObject is an IOutPort gives Rx. Any other
                                // port type, or a null RefObject, gives Tx.
                                Direction frameDirection = transformedFrame.FrameTriggering.EcuPort.RefObject is IOutPort ? Direction.Rx : Direction.Tx;

                                IBmFrame frame = BusModelCreator.GetOrCreateFrame(channel, transformedFrame, frameDirection);
                                frame.IsConfigured |= transformedFrame.Configured;
                                // Frame sub-PDUs are created without a direction, unlike the
                                // channel-level PDUs below, which carry their own Direction.
                                MapTransformedPdusToObjectModel(frame, transformedFrame.SubPdus);
                            }

                            foreach (var transformedPdu in transformedChannel.PDUs)
                            {
                                // Channel-level PDUs take their direction and message type
                                // straight from the transformed PDU, then go through MapPdu for
                                // their contents.
                                IBmMessage busManagerPdu = BusModelCreator.GetOrCreatePdu(channel, transformedPdu.RefObject, transformedPdu.Direction, transformedPdu.MessageType);
                                busManagerPdu.IsConfigured |= transformedPdu.Configured;

                                MapPdu(busManagerPdu, transformedPdu);
                            }

                            foreach (var transformedEthernetService in transformedChannel.EthernetServices)
                            {
                                IBmEthernetService ethernetService = BusModelCreator.GetOrCreateEthernetService(channel, transformedEthernetService);
                                ethernetService.IsConfigured |= transformedEthernetService.Configured;

                                MapEthernetService(ethernetService, transformedEthernetService);
                            }

                            foreach (var transformedEthernetTimeMaster in transformedChannel.EthernetTimeMasters)
                            {
                                // Time masters and time slaves use separate creator methods but
                                // the same model type, and they get the same flag and feature
                                // handling.
                                IBmEthernetGlobalTimeDomain model = BusModelCreator.GetOrCreateEthernetGlobalTimeMaster(channel, transformedEthernetTimeMaster);
                                model.IsConfigured |= transformedEthernetTimeMaster.Configured;
                                
                                AddConfigurationInfoToElement(model as IBmFeatureSupport, transformedEthernetTimeMaster.Features);
                            }

                            foreach (var transformedEthernetTimeSlave in transformedChannel.EthernetTimeSlaves)
                            {
                                IBmEthernetGlobalTimeDomain model = BusModelCreator.GetOrCreateEthernetGlobalTimeSlave(channel, transformedEthernetTimeSlave);
                                model.IsConfigured |= transformedEthernetTimeSlave.Configured;

                                AddConfigurationInfoToElement(model as IBmFeatureSupport, transformedEthernetTimeSlave.Features);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Attaches the service's features first, then maps event groups and methods, each only
        /// when its list is non-null. The service's instance type is read from the created
        /// object-model service, not from the transformed one.
        /// </summary>
        private void MapEthernetService(IBmEthernetService ethernetService, EthernetService transformedEthernetService)
        {
            if (ethernetService is IBmFeatureSupport bmFeatureSupport)
            {
                AddConfigurationInfoToElement(bmFeatureSupport, transformedEthernetService.Features);
            }

            if (transformedEthernetService.EthernetEventGroups != null)
            {
                MapTransformedEthernetEventGroupsToObjectModel(ethernetService, transformedEthernetService.EthernetEventGroups);
            }

            if (transformedEthernetService.EthernetMethods != null)
            {
                MapTransformedEthernetMethodsToObjectModel(ethernetService, transformedEthernetService.EthernetMethods, ethernetService.ServiceInstanceType);
            }
        }

        /// <summary>
        /// Gets or creates each event group under the service and maps its events with the
        /// service's instance type, which decides the direction of the event parameters.
        /// </summary>
        private void MapTransformedEthernetEventGroupsToObjectModel(IBmEthernetService ethService, IEnumerable<EthernetEventGroup> ethernetEventGroups)
        {
            foreach (var ethGroup in ethernetEventGroups)
            {
                IBmEthernetEventGroup ethernetEventGroup = BusModelCreator.GetOrCreateEthernetEventGroup(ethService, ethGroup);
                ethernetEventGroup.IsConfigured |= ethGroup.Configured;

                if (ethernetEventGroup is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, ethGroup.Features);
                }

                if (ethGroup.EthernetEvents != null)
                {
                    MapTransformedEthernetEventsToObjectModel(ethernetEventGroup, ethGroup.EthernetEvents, ethService.ServiceInstanceType);
                }
            }
        }

        /// <summary>
        /// Every root data element of an event becomes a root parameter with one direction, and its
        /// nested elements inherit that direction through the recursive mapper.
        /// </summary>
        private void MapTransformedEthernetEventsToObjectModel(IBmEthernetEventGroup ethEventGroup, IEnumerable<EthernetEvent> ethernetEvents, ServiceInstanceType serviceType)
        {
            foreach (var ethEvent in ethernetEvents)
            {
                IBmEthernetEvent ethernetEvent = BusModelCreator.GetOrCreateEthernetEvent(ethEventGroup, ethEvent);
                ethernetEvent.IsConfigured |= ethEvent.Configured;

                // Provided services get Response parameters and every other instance type gets
                // Request. For example, a Provided service's event with two root elements yields
                // two Response root parameters.
                ParameterType direction = serviceType == ServiceInstanceType.Provided ? ParameterType.Response : ParameterType.Request;

                if (ethernetEvent is IBmFeatureSupport featureSupport)
                {
                    AddConfigurationInfoToElement(featureSupport, ethEvent.Features);
                }
     
                if (ethEvent.EthernetDataTypeElements != null)
                {
                    foreach (var ethernetDataTypeElement in ethEvent.EthernetDataTypeElements)
                    {
                        IBmEthernetParameter ethernetParameter =
                            BusModelCreator.GetOrCreateEthernetRootParameter(ethernetEvent, ethernetDataTypeElement, direction);
                        ethernetParameter.IsConfigured |= ethernetDataTypeElement.Configured;

                        if (ethernetParameter is IBmFeatureSupport bmFeatureSupport)
                        {
                            AddConfigurationInfoToElement(bmFeatureSupport, ethernetDataTypeElement.Features);    
                        }

                        // The nested list is passed without a null check, so the recursion relies
                        // on each element exposing a list, even an empty one, which ends the
                        // descent.
                        MapTransformedEthernetDataTypeElementsToObjectModel(ethernetParameter, ethernetDataTypeElement.EthernetDataTypeElements, direction);
                    }
                }
            }
        }

        /// <summary>
        /// The serviceType argument is not read here. Method argument directions come from the
        /// created arguments themselves.
        /// </summary>
        private void MapTransformedEthernetMethodsToObjectModel(IBmEthernetService ethService, IEnumerable<EthernetMethod> ethernetMethods, ServiceInstanceType serviceType)
        {
            foreach (var ethMethod in ethernetMethods)
            {
                IBmEthernetMethod ethernetMethod = BusModelCreator.GetOrCreateEthernetMethod(ethService, ethMethod);
                ethernetMethod.IsConfigured |= ethMethod.Configured;

                if (ethernetMethod is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, ethMethod.Features);
                }

                if (ethMethod.EthernetDataTypeElements != null)
                {
                    MapTransformedEthernetMethodArgumentsToObjectModel(ethernetMethod, ethMethod.EthernetDataTypeElements);
                }
            }
        }

        /// <summary>
        /// Gets or creates each method argument. Its nested elements use the argument's own
        /// ParameterType as their direction, so each subtree keeps the direction that the creator
        /// assigned to its root.
        /// </summary>
        private void MapTransformedEthernetMethodArgumentsToObjectModel(IBmEthernetMethod ethMethod, IEnumerable<EthernetDataTypeElementBase> ethernetMethodArguments)
        {
            foreach (var methodArgument in ethernetMethodArguments)
            {
                IBmEthernetParameter ethernetArgument = BusModelCreator.GetOrCreateEthernetMethodArgument(ethMethod, methodArgument);
                ethernetArgument.IsConfigured |= methodArgument.Configured;

                if (ethernetArgument is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, methodArgument.Features);
                }

                if (methodArgument.EthernetDataTypeElements != null)
                {
                    MapTransformedEthernetDataTypeElementsToObjectModel(ethernetArgument, methodArgument.EthernetDataTypeElements, ethernetArgument.ParameterType);
                }
            }
        }

        /// <summary>
        /// Recurses depth-first through nested data elements. Each child is created under its
        /// parent parameter with the inherited direction, gets its flag and features, and then its
        /// own children are mapped. The recursion ends at elements with an empty child list.
        /// </summary>
        private void MapTransformedEthernetDataTypeElementsToObjectModel(IBmEthernetParameter ethParameter, IEnumerable<EthernetDataTypeElementBase> ethernetDataTypeElements, ParameterType dataTypeElementDirection)
        {
            foreach (var ethernetDataTypeElement in ethernetDataTypeElements)
            {
                IBmEthernetParameter ethernetParameter =
                    BusModelCreator.GetOrCreateEthernetParameter(ethParameter, ethernetDataTypeElement, dataTypeElementDirection);
                ethernetParameter.IsConfigured |= ethernetDataTypeElement.Configured;

                if (ethernetParameter is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, ethernetDataTypeElement.Features);
                }

                MapTransformedEthernetDataTypeElementsToObjectModel(ethernetParameter, ethernetDataTypeElement.EthernetDataTypeElements, dataTypeElementDirection);
            }
        }

        /// <summary>
        /// Maps the PDUs carried inside a frame and then runs the shared MapPdu step on each, so
        /// nested sub-PDUs, signal groups and signals are handled the same way as at channel level.
        /// </summary>
        private void MapTransformedPdusToObjectModel(Data.Model.Bus.Interfaces.IFrame frame, List<Pdu> transformedSubPdus)
        {
            foreach (var transformedSubPdu in transformedSubPdus)
            {
                IBmMessage busManagerPdu = BusModelCreator.GetOrCreatePdu(frame, transformedSubPdu.RefObject, transformedSubPdu.MessageType);
                busManagerPdu.IsConfigured |= transformedSubPdu.Configured;

                MapPdu(busManagerPdu, transformedSubPdu);
            }
        }

        /// <summary>
        /// The shared PDU step: features first, then global time domains for IPDUs, sub-PDUs
        /// (recursing back into MapPdu), signal groups, plain signals and the mux signal. Each
        /// optional part is skipped when null.
        /// </summary>
        private void MapPdu(IBmMessage message, Pdu transformedPdu)
        {
            if (message is IBmFeatureSupport bmFeatureSupport)
            {
                AddConfigurationInfoToElement(bmFeatureSupport, transformedPdu.Features);
            }

            // The cast assumes that any message created for an IPDU is an
            // IBmGeneralPurposeMessage; any other message type would make the cast throw an
            // InvalidCastException.
            if (transformedPdu.MessageType == PduTypeValues.IPDU)
            {
                MapTransformedGlobalTimeDomainsToObjectModel((IBmGeneralPurposeMessage)message, transformedPdu.GlobalTimeDomains);
            }

            if (transformedPdu.SubPdus != null)
            {
                MapTransformedSubPdusToObjectModel(message, transformedPdu.SubPdus);
            }

            if (transformedPdu.SignalGroups != null)
            {
                MapTransformedSignalGroupsToObjectModel(message, transformedPdu.SignalGroups, transformedPdu.SwitchCode);
            }

            if (transformedPdu.Signals != null)
            {
                MapTransformedSignalsToObjectModel(message, transformedPdu.Signals, transformedPdu.SwitchCode);
            }

            if (transformedPdu.MuxSignal != null)
            {
                MapTransformedMuxSignalToObjectModel(message, transformedPdu.MuxSignal);
            }
        }

        /// <summary>
        /// Gets or creates each global time domain referenced by the IPDU and attaches its flag and
        /// features.
        /// </summary>
        private void MapTransformedGlobalTimeDomainsToObjectModel(IBmGeneralPurposeMessage pdu, IEnumerable<GlobalTimeDomain> globalTimeDomains)
        {
            foreach (var globalTimeDomain in globalTimeDomains)
            {
                IBmGlobalTimeDomain busManagerGlobalTimeDomain = BusModelCreator.GetOrCreateGlobalTimeDomain(pdu, globalTimeDomain.RefObject);
                busManagerGlobalTimeDomain.IsConfigured |= globalTimeDomain.Configured;

                if (busManagerGlobalTimeDomain is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, globalTimeDomain.Features);
                }
            }
        }

        /// <summary>
        /// The PDU's switch code is handed down to every signal in each group. The default of -1
        /// applies only when a caller omits it, and both callers in this class pass it.
        /// </summary>
        private void MapTransformedSignalGroupsToObjectModel(IBmMessage pdu, List<SignalGroup> transformedSignalGroups, long transformedPduSwitchCode = -1)
        {
            foreach (var transformedSignalGroup in transformedSignalGroups)
            {
                IBmSignalGroup busManagerSignalGroup = BusModelCreator.GetOrCreateSignalGroup(pdu, transformedSignalGroup.RefObject);
                busManagerSignalGroup.IsConfigured |= transformedSignalGroup.Configured;

                if (busManagerSignalGroup is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, transformedSignalGroup.Features);
                }

                if (transformedSignalGroup.Signals != null)
                {
                    MapTransformedSignalsToObjectModel(busManagerSignalGroup, transformedSignalGroup.Signals, transformedPduSwitchCode);
                }
            }
        }

        /// <summary>
        /// Overload for signals inside a signal group. The static type of the first argument
        /// decides which overload a call reaches.
        /// </summary>
        private void MapTransformedSignalsToObjectModel(IBmSignalGroup signalGroup, List<Signal> transformedSignals, long transformedPduSwitchCode = -1)
        {
            foreach (var transformedSignal in transformedSignals)
            {
                // This writes the switch code onto the transformed signal before the creator reads
                // it, so the input model is changed as a side effect and the last call to reach a
                // signal decides its value.
                transformedSignal.SwitchCode = transformedPduSwitchCode;
                IBmPhysicalSignal busManagerSignal = BusModelCreator.GetOrCreateSignal(signalGroup, transformedSignal);
                busManagerSignal.IsConfigured |= transformedSignal.Configured;

                if (busManagerSignal is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, transformedSignal.Features);
                }
            }
        }


        /// <summary>
        /// Overload for signals placed directly in a PDU. Apart from the parent object, the steps
        /// are the same as for grouped signals.
        /// </summary>
        private void MapTransformedSignalsToObjectModel(IBmMessage pdu, List<Signal> transformedSignals, long transformedPduSwitchCode = -1)
        {
            foreach (var transformedSignal in transformedSignals)
            {
                transformedSignal.SwitchCode = transformedPduSwitchCode;
                IBmPhysicalSignal busManagerSignal = BusModelCreator.GetOrCreateSignal(pdu, transformedSignal);
                busManagerSignal.IsConfigured |= transformedSignal.Configured;

                if (busManagerSignal is IBmFeatureSupport bmFeatureSupport)
                {
                    AddConfigurationInfoToElement(bmFeatureSupport, transformedSignal.Features);
                }
            }
        }

        /// <summary>
        /// The returned mux signal is not kept, so no configured flag or features are applied to it
        /// here.
        /// </summary>
        private void MapTransformedMuxSignalToObjectModel(IBmMessage pdu, MuxSignal transformedPduMuxSignal)
        {
            BusModelCreator.GetOrCreateMuxSignal(pdu, transformedPduMuxSignal);
        }

        /// <summary>
        /// Sub-PDUs are created under the parent message and recurse through MapPdu, so sub-PDUs
        /// can nest to any depth that the transformed model has.
        /// </summary>
        private void MapTransformedSubPdusToObjectModel(IBmMessage pdu, List<Pdu> transformedPduSubPdus)
        {
            if (transformedPduSubPdus != null)
            {
                foreach (var transformedSubPdu in transformedPduSubPdus)
                {
                    IBmMessage busManagerPdu = BusModelCreator.GetOrCreateSubPdu(pdu, transformedSubPdu, transformedSubPdu.MessageType);
                    busManagerPdu.IsConfigured |= transformedSubPdu.Configured;

                    MapPdu(busManagerPdu, transformedSubPdu);
                }
            }
        }

        /// <summary>
        /// Turns each transformed Feature into a new BmFeature bound to the element and the current
        /// bus configuration, adds its function ports and their TRC elements, and appends it unless
        /// the element's list already contains an equal feature. A null element makes the whole
        /// call do nothing.
        /// </summary>
        private void AddConfigurationInfoToElement(IBmFeatureSupport featureSupport, List<Feature> features)
        {
            if (featureSupport != null)
            {
                foreach (Feature feature in features)
                {
                    var typeOfFeature = feature.TypeOfFeature;

                    var semantic = MapCbdiBusConfigurationPartToFeatureSemanticType(feature.BusConfigurationPart);
                    var busManagerFeature = new BmFeature(typeOfFeature, featureSupport, busManagerBusConfiguration, semantic);

                    foreach (var functionPort in feature.FunctionPorts)
                    {
                        // An In port gives Rx and every other direction value gives Tx.
                        var direction = functionPort.Direction == XML.Direction.In ? Direction.Rx : Direction.Tx;

                        var busManagerFunctionPort = new BmFunctionPort(functionPort.Name, functionPort.TypeOfFunctionPort, busManagerFeature, direction, functionPort.TrcPath, new List<IBmTrcElement>());

                        // The TRC elements are built after the port exists because each one takes
                        // the port as its parent. That is why the port starts with an empty list
                        // that is filled afterwards.
                        busManagerFunctionPort.TrcElements.AddRange(functionPort.TrcElements.Select(a => new BmTrcElement(busManagerFunctionPort, a.Semantic, a.Value)));
                        busManagerFeature.FunctionPorts.Add(busManagerFunctionPort);
                    }

                    // This duplicate check uses whatever equality the Features collection applies
                    // to BmFeature, so repeated Convert calls or shared elements add a matching
                    // feature only once.
                    if (!featureSupport.Features.Contains(busManagerFeature))
                    {
                        featureSupport.Features.Add(busManagerFeature);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the CBDI part name to a feature semantic by exact, case-sensitive match. For
        /// example, "SIMULATION" gives Simulation, while "simulation", an unknown value or null
        /// falls to Other.
        /// </summary>
        private static torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic MapCbdiBusConfigurationPartToFeatureSemanticType(string busConfigurationPart)
        {
            switch (busConfigurationPart)
            {
                case "INSPECTION":
                    return torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic.Inspection;
                case "MANIPULATION":
                    return torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic.Manipulation;
                case "SIMULATION":
                    return torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic.Simulation;
                case "GATEWAYS":
                    return torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic.Gateway;
                default:
                    return torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager.FeatureSemantic.Other;
            }
        }
    }
}
