/*
 * Applies the features of configured instances to objects already held in the transformer cache,
 * and marks each matched object and its parents as configured. Each configured instance is sorted
 * by how many distinct reference destination kinds it has (one, two or three), and that set of
 * kinds picks a handler; other counts and unlisted combinations are ignored. Handlers look
 * reference values up in the cache's dictionaries, narrow the hits by matching ports, triggerings,
 * connectors or parent elements against the other references, and pass what remains to one shared
 * marker. The cache must be filled before HandleConfiguredInstancesForSemantics runs, because
 * every result is written into its objects rather than returned.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel;
#nullable enable
/// <summary>
/// Holds no state of its own besides the cache passed to the primary constructor; every handler
/// reads the cache's lookup dictionaries and changes the objects stored in them.
/// </summary>
internal class ConfiguredInstanceMapper (ITransformerCache transformerCache)
{
    /// <summary>
    /// Entry point: each configured instance is handled on its own, in list order. Nothing is
    /// returned; the effect is the Configured flags and Features lists set on cached objects. An
    /// empty list does nothing.
    /// </summary>
    internal void HandleConfiguredInstancesForSemantics (List<ConfiguredInstance> configuredInstances)
    {
        foreach (var configuredInstance in configuredInstances)
        {
            HandleConfiguredInstance (configuredInstance);
        }
    }

    /// <summary>
    /// Chooses a handler from the number of distinct destination kinds among the instance's
    /// references.
    /// </summary>
    private void HandleConfiguredInstance (ConfiguredInstance configuredInstance)
    {
        // Distinct collapses repeated kinds, so the count is of kinds, not of references. For
        // example, references with DEST values PDU-TRIGGERING, FRAME-PORT and FRAME-PORT give two
        // kinds and go to HandleDoubleDestination.
        var referenceDestinations = configuredInstance.References.Select (reference => reference.DEST).Distinct ().ToArray ();
        // An instance with no references, or with four or more kinds, matches none of these
        // branches and is left unapplied.
        if (referenceDestinations.Length == 1)
        {
            HandleSingleDestination (configuredInstance, referenceDestinations.First ());
        }
        else if (referenceDestinations.Length == 2)
        {
            HandleDoubleDestination (configuredInstance, referenceDestinations);
        }
        else if (referenceDestinations.Length == 3)
        {
            HandleTripleDestinations (configuredInstance, referenceDestinations);
        }
    }

    /// <summary>
    /// Only one destination kind is present here, so each case sees references of that kind alone.
    /// A destination not listed falls through the switch and nothing happens.
    /// </summary>
    private void HandleSingleDestination (ConfiguredInstance configuredInstance, string destination)
    {
        switch (destination)
        {
            // The four controller kinds share one lookup. All references are looped without
            // filtering, which is the same set because only one kind is present.
            case "CAN-COMMUNICATION-CONTROLLER":
            case "ETHERNET-COMMUNICATION-CONTROLLER":
            case "LIN-SLAVE":
            case "LIN-MASTER":
                foreach (var controllerReference in configuredInstance.References)
                {
                    AddFeatureToConfiguredCommunicationController (controllerReference, configuredInstance.Features);
                }
                break;
            // The cluster cache holds the clusters themselves, so the cluster's own semantics
            // decide which features apply.
            case "ETHERNET-CLUSTER":
                foreach (var clusterRef in configuredInstance.GetReferencesByDestination ("ETHERNET-CLUSTER"))
                {
                    AddFeatureToConfiguredCluster (clusterRef, configuredInstance.Features);
                }
                break;
            // A PDU triggering with no port or frame reference is matched by triggering alone.
            case "PDU-TRIGGERING":
                foreach (var pduRef in configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING"))
                {
                AddFeatureToNonFrameBasedConfiguredPdu (pduRef, configuredInstance.Features);
                }
                break;
            // AR-PACKAGE references carry no target kind of their own, so the configured
            // instance's type string decides whether the package is a frame gateway or a gateway
            // filter. Any other type is ignored.
            case "AR-PACKAGE":
                var arPackages = configuredInstance.GetReferencesByDestination ("AR-PACKAGE");
                // string.Equals here is an ordinal, case-sensitive comparison, so the type name
                // must match exactly.
                if (configuredInstance.TypeOfConfiguredInstance.Equals ("BusFrameGateway"))
                {
                    // SingleOrDefault throws if the instance has more than one AR-PACKAGE
                    // reference.
                    AddFeaturesToFrameGateway (arPackages.SingleOrDefault (), configuredInstance.Features);
                }
                if (configuredInstance.TypeOfConfiguredInstance.Equals ("BusFrameGatewayFilter"))
                {
                    AddFeaturesToFrameGatewayFilter (arPackages.SingleOrDefault (), configuredInstance.Features);
                }
                break;
            // Provided and consumed service instances share the same cache dictionary and handler.
            case "PROVIDED-SERVICE-INSTANCE":
                foreach (var serviceRef in configuredInstance.GetReferencesByDestination ("PROVIDED-SERVICE-INSTANCE"))
                {
                    AddFeatureToConfiguredServiceInstance (serviceRef, configuredInstance.Features);
                }
                break;
            case "CONSUMED-SERVICE-INSTANCE":
                foreach (var consumedServiceInstanceRef in configuredInstance.GetReferencesByDestination ("CONSUMED-SERVICE-INSTANCE"))
                {
                    AddFeatureToConfiguredServiceInstance (consumedServiceInstanceRef, configuredInstance.Features);
                }
                break;
            // Consumed event groups and event handlers are both resolved through the event group
            // instance dictionary.
            case "CONSUMED-EVENT-GROUP":
                foreach (var consumedEventGroupRef in configuredInstance.GetReferencesByDestination ("CONSUMED-EVENT-GROUP"))
                {
                    AddFeatureToConfiguredEventGroupInstance (consumedEventGroupRef, configuredInstance.Features);
                }
                break;
            case "EVENT-HANDLER":
                foreach (var eventHandlerRef in configuredInstance.GetReferencesByDestination ("EVENT-HANDLER"))
                {
                    AddFeatureToConfiguredEventGroupInstance (eventHandlerRef, configuredInstance.Features);
                }
                break;
            // A lone sender-receiver interface reference configures event instances; paired with
            // other kinds it is handled in HandleDoubleDestination or HandleTripleDestinations
            // instead.
            case "SENDER-RECEIVER-INTERFACE":
                foreach (var senderReceiverInterfaceRef in configuredInstance.GetReferencesByDestination ("SENDER-RECEIVER-INTERFACE"))
                {
                    AddFeatureToConfiguredEventInstance (senderReceiverInterfaceRef, configuredInstance.Features);
                }
                break;
            case "CLIENT-SERVER-INTERFACE":
                foreach (var clientServerInterfaceReference in configuredInstance.GetReferencesByDestination ("CLIENT-SERVER-INTERFACE"))
                {
                    AddFeatureToConfiguredMethodInstance (clientServerInterfaceReference, configuredInstance.Features);
                }
                break;
        }
    }

    /// <summary>
    /// Exactly two distinct kinds are present, so each pair tested below can match at most one
    /// branch. Pairs not listed are ignored. Each branch calls its handler once for every
    /// combination of one reference of the first kind with one of the second.
    /// </summary>
    private void HandleDoubleDestination (ConfiguredInstance configuredInstance, string[] destinations)
    {
        // A signal mapping paired with a frame port configures the signals and signal groups that
        // have a port with that id.
        if (destinations.Contains ("I-SIGNAL-TO-I-PDU-MAPPING") && destinations.Contains ("FRAME-PORT"))
        {
            var signalToIPduMappingRefs = configuredInstance.GetReferencesByDestination ("I-SIGNAL-TO-I-PDU-MAPPING");
            // The inner collection is turned into an array once, so each pass of the outer loop
            // walks the same array.
            var framePortRefs = configuredInstance.GetReferencesByDestination ("FRAME-PORT").ToArray ();

            foreach (var signalToIPduMappingReference in signalToIPduMappingRefs)
            {
                foreach (var framePortReference in framePortRefs)
                {
                    AddFeatureToConfiguredSignalOrSignalGroup (signalToIPduMappingReference, framePortReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("I-SIGNAL-TO-I-PDU-MAPPING") && destinations.Contains ("I-PDU-PORT"))
        {
            var signalToIPduMappingRefs = configuredInstance.GetReferencesByDestination ("I-SIGNAL-TO-I-PDU-MAPPING");
            var ipduPortRefs = configuredInstance.GetReferencesByDestination ("I-PDU-PORT").ToArray ();

            foreach (var signalToIPduMappingReference in signalToIPduMappingRefs)
            {
                foreach (var ipduPortReference in ipduPortRefs)
                {
                    AddFeatureToConfiguredSignalOrSignalGroup (signalToIPduMappingReference, ipduPortReference, configuredInstance.Features);
                }
            }
        }

        else if (destinations.Contains ("I-SIGNAL-TO-I-PDU-MAPPING") && destinations.Contains ("SENDER-RECEIVER-INTERFACE"))
        {
            var signalToIPduMappingRef = configuredInstance.GetReferencesByDestination ("I-SIGNAL-TO-I-PDU-MAPPING");
            var senderReceiverInterfaceRef = configuredInstance.GetReferencesByDestination ("SENDER-RECEIVER-INTERFACE").ToArray ();

            foreach (var signalToIPduMappingReference in signalToIPduMappingRef)
            {
                foreach (var senderReceiverInterfaceReference in senderReceiverInterfaceRef)
                {
                    AddFeatureToConfiguredComBasedEventParameters (signalToIPduMappingReference, senderReceiverInterfaceReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("PDU-TRIGGERING") && destinations.Contains ("FRAME-PORT"))
        {
            var pduTriggeringRefs = configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING");
            var framePortRefs = configuredInstance.GetReferencesByDestination ("FRAME-PORT").ToArray ();

            foreach (var pduTriggeringReference in pduTriggeringRefs)
            {
                foreach (var framePortReference in framePortRefs)
                {
                    AddFeatureToConfiguredPdu (pduTriggeringReference, framePortReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("PDU-TRIGGERING") && destinations.Contains ("I-PDU-PORT"))
        {
            var pduTriggeringRefs = configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING");
            var ipduPortRefs = configuredInstance.GetReferencesByDestination ("I-PDU-PORT").ToArray ();

            foreach (var pduTriggeringReference in pduTriggeringRefs)
            {
                foreach (var ipduPortReference in ipduPortRefs)
                {
                    AddFeatureToConfiguredPdu (pduTriggeringReference, ipduPortReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("PDU-TRIGGERING")
                 && (destinations.Contains ("CAN-FRAME-TRIGGERING")
                     || destinations.Contains ("LIN-FRAME-TRIGGERING")))
        {
            var pduTriggeringRefs = configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING");
            var frameTriggeringRefs = configuredInstance.GetReferencesByDestinations ("CAN-FRAME-TRIGGERING", "LIN-FRAME-TRIGGERING").ToArray ();

            foreach (var pduTriggeringReference in pduTriggeringRefs)
            {
                foreach (var frameTriggeringReference in frameTriggeringRefs)
                {
                    AddFeatureToConfiguredPduOfFrameTriggering (pduTriggeringReference, frameTriggeringReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("GLOBAL-TIME-DOMAIN") && destinations.Contains ("FRAME-PORT"))
        {
            var globalTimeDomainRefs = configuredInstance.GetReferencesByDestination ("GLOBAL-TIME-DOMAIN");
            var framePortRefs = configuredInstance.GetReferencesByDestination ("FRAME-PORT").ToArray ();

            foreach (var globalTimeDomainReferences in globalTimeDomainRefs)
            {
                foreach (var framePortReferences in framePortRefs)
                {
                    AddFeaturesToConfiguredGlobalTimeDomain (globalTimeDomainReferences, framePortReferences, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("I-SIGNAL-TO-I-PDU-MAPPING") && destinations.Contains ("PDU-TRIGGERING"))
        {
            var signalToIPduMappingRefs = configuredInstance.GetReferencesByDestination ("I-SIGNAL-TO-I-PDU-MAPPING");
            var pduTriggeringRefs = configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING").ToArray ();

            foreach (var signalToIPduMappingReference in signalToIPduMappingRefs)
            {
                foreach (var pduTriggeringReference in pduTriggeringRefs)
                {
                    AddInspectionOrManipulationFeatureToConfiguredSignalOrSignalGroup (signalToIPduMappingReference, pduTriggeringReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("VARIABLE-DATA-PROTOTYPE") && destinations.Contains ("SENDER-RECEIVER-INTERFACE"))
        {
            var variableDataPrototypeRef = configuredInstance.GetReferencesByDestination ("VARIABLE-DATA-PROTOTYPE");
            var senderReceiverInterfaceRef = configuredInstance.GetReferencesByDestination ("SENDER-RECEIVER-INTERFACE").ToArray ();

            foreach (var variableDataPrototypeReference in variableDataPrototypeRef)
            {
                foreach (var senderReceiverInterfaceReference in senderReceiverInterfaceRef)
                {
                    AddFeatureToConfiguredVariableDataPrototype (variableDataPrototypeReference, senderReceiverInterfaceReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("ARGUMENT-DATA-PROTOTYPE") && destinations.Contains ("CLIENT-SERVER-INTERFACE"))
        {
            var argumentDataPrototypeRef = configuredInstance.GetReferencesByDestination ("ARGUMENT-DATA-PROTOTYPE");
            var clientServerInterfaceRef = configuredInstance.GetReferencesByDestination ("CLIENT-SERVER-INTERFACE").ToArray ();

            foreach (var argumentDataPrototypeReference in argumentDataPrototypeRef)
            {
                foreach (var clientServerInterfaceReference in clientServerInterfaceRef)
                {
                    AddFeatureToConfiguredArgumentDataPrototypeInstance (argumentDataPrototypeReference, clientServerInterfaceReference, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("GLOBAL-TIME-ETH-MASTER") && destinations.Contains ("ETHERNET-COMMUNICATION-CONNECTOR"))
        {
            var ethernetCommunicationControllerRef = configuredInstance.GetReferencesByDestination ("ETHERNET-COMMUNICATION-CONNECTOR");
            var timeMasterRef = configuredInstance.GetReferencesByDestination ("GLOBAL-TIME-ETH-MASTER").ToArray ();

            foreach (var timeMaster in timeMasterRef)
            {
                foreach (var ethernetCommunicationController in ethernetCommunicationControllerRef)
                {
                    AddFeaturesToConfiguredEthernetTimeMaster (ethernetCommunicationController, timeMaster, configuredInstance.Features);
                }
            }
        }
        else if (destinations.Contains ("GLOBAL-TIME-ETH-SLAVE") && destinations.Contains ("ETHERNET-COMMUNICATION-CONNECTOR"))
        {
            var ethernetCommunicationControllerRef = configuredInstance.GetReferencesByDestination ("ETHERNET-COMMUNICATION-CONNECTOR");
            var timeSlaveRef = configuredInstance.GetReferencesByDestination ("GLOBAL-TIME-ETH-SLAVE").ToArray ();

            foreach (var timeSlave in timeSlaveRef)
            {
                foreach (var ethernetCommunicationController in ethernetCommunicationControllerRef)
                {
                    AddFeaturesToConfiguredEthernetTimeSlave (ethernetCommunicationController, timeSlave, configuredInstance.Features);
                }
            }
        }
    }

    /// <summary>
    /// Exactly three distinct kinds are present. Each branch walks every combination of one
    /// reference from each kind and calls its handler once per combination.
    /// </summary>
    private void HandleTripleDestinations (ConfiguredInstance configuredInstance, string[] destinations)
    {
        // The frame triggering narrows the signal's PDU to one frame: the PDU's triggering and
        // that frame's triggering must both match.
        if (destinations.Contains ("I-SIGNAL-TO-I-PDU-MAPPING")
                 && destinations.Contains ("PDU-TRIGGERING")
                 && (destinations.Contains ("CAN-FRAME-TRIGGERING")
                     || destinations.Contains ("LIN-FRAME-TRIGGERING")))
        {
            var signalToIPduMappingRefs = configuredInstance.GetReferencesByDestination ("I-SIGNAL-TO-I-PDU-MAPPING");
            var pduTriggeringRefs = configuredInstance.GetReferencesByDestination ("PDU-TRIGGERING").ToArray ();
            var frameTriggeringRefs = configuredInstance.GetReferencesByDestinations ("CAN-FRAME-TRIGGERING", "LIN-FRAME-TRIGGERING").ToArray ();

            foreach (var signalToIPduMappingRef in signalToIPduMappingRefs)
            {
                foreach (var pduTriggeringRef in pduTriggeringRefs)
                {
                    foreach (var frameTriggeringRef in frameTriggeringRefs)
                    {
                        AddInspectionOrManipulationFeatureToConfiguredSignalOrSignalGroup (signalToIPduMappingRef, pduTriggeringRef, frameTriggeringRef, configuredInstance.Features);
                    }
                }
            }
        }
        else if (destinations.Contains ("APPLICATION-RECORD-ELEMENT")
                 && destinations.Contains ("VARIABLE-DATA-PROTOTYPE")
                 && destinations.Contains ("SENDER-RECEIVER-INTERFACE"))
        {
            var variableDataPrototypeRef = configuredInstance.GetReferencesByDestination ("VARIABLE-DATA-PROTOTYPE");
            var senderReceiverInterfaceRef = configuredInstance.GetReferencesByDestination ("SENDER-RECEIVER-INTERFACE").ToArray ();
            var recordElementReference = configuredInstance.GetReferencesByDestination ("APPLICATION-RECORD-ELEMENT").ToArray ();

            foreach (var variableDataPrototypeReference in variableDataPrototypeRef)
            {
                foreach (var senderReceiverInterfaceReference in senderReceiverInterfaceRef)
                {
                    foreach (var recordElementRef in recordElementReference)
                    {
                        AddFeatureToConfiguredVariableDataPrototypeElements (
                            variableDataPrototypeReference, senderReceiverInterfaceReference, recordElementRef, configuredInstance.Features);
                    }
                }
            }
        }
        else if (destinations.Contains ("APPLICATION-RECORD-ELEMENT")
                 && destinations.Contains ("ARGUMENT-DATA-PROTOTYPE")
                 && destinations.Contains ("CLIENT-SERVER-INTERFACE"))
        {
            var argumentDataPrototypeRef = configuredInstance.GetReferencesByDestination ("ARGUMENT-DATA-PROTOTYPE");
            var clientServerInterfaceRef = configuredInstance.GetReferencesByDestination ("CLIENT-SERVER-INTERFACE").ToArray ();
            var recordElementReference = configuredInstance.GetReferencesByDestination ("APPLICATION-RECORD-ELEMENT").ToArray ();

            foreach (var argumentDataPrototypeReference in argumentDataPrototypeRef)
            {
                foreach (var clientServerInterfaceReference in clientServerInterfaceRef)
                {
                    foreach (var recordElementRef in recordElementReference)
                    {
                        AddFeatureToConfiguredArgumentDataPrototypeInstanceElements (
                            argumentDataPrototypeReference, clientServerInterfaceReference, recordElementRef, configuredInstance.Features);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Looks up the controller by reference value; the cached objects are marked with the semantics
    /// of the Cluster their TryGetParent yields. Objects without a cluster parent are skipped.
    /// </summary>
    private void AddFeatureToConfiguredCommunicationController (Ref controllerReference, List<Feature> features)
    {
        if (transformerCache.CommunicationControllers.TryGetValue (controllerReference.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// The as cast yields the cluster's semantics when the cached object is a Cluster; the same
    /// object is the one marked.
    /// </summary>
    private void AddFeatureToConfiguredCluster (Ref clusterRef, List<Feature> features)
    {
        if (transformerCache.Cluster.TryGetValue (clusterRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                MarkConfigurableObjectAsConfiguredAndAddFeatures (features, (configurableObject as Model.Cluster)?.Semantics, configurableObject);
            }
        }
    }

    /// <summary>
    /// Cached event instances found under the interface reference are marked with the semantics of
    /// their cluster parent.
    /// </summary>
    private void AddFeatureToConfiguredEventInstance (Ref senderReceiverInterfaceRef,
                                                      List<Feature> features)
    {
        if (transformerCache.EventInstanceReference.TryGetValue (senderReceiverInterfaceRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as event instances, using the method instance dictionary.
    /// </summary>
    private void AddFeatureToConfiguredMethodInstance (Ref clientServerInterfaceRef,
                                                       List<Feature> features)
    {
        if (transformerCache.MethodInstanceReference.TryGetValue (clientServerInterfaceRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Shared by provided and consumed service instance references.
    /// </summary>
    private void AddFeatureToConfiguredServiceInstance (Ref serviceInstanceRef,
                                                        List<Feature> features)
    {
        if (transformerCache.ServiceInstanceReference.TryGetValue (serviceInstanceRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Shared by consumed event group and event handler references.
    /// </summary>
    private void AddFeatureToConfiguredEventGroupInstance (Ref eventGroupInstanceRef,
                                                           List<Feature> features)
    {
        if (transformerCache.EventGroupInstanceReference.TryGetValue (eventGroupInstanceRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Besides features that match the cluster, every cached object under this reference and its
    /// nested data type elements are marked configured, even when no feature matched or no cluster
    /// parent exists. The cast inside the recursive helper requires these objects to be Ethernet
    /// data type elements.
    /// </summary>
    private void AddFeatureToConfiguredVariableDataPrototypeInstance (Ref variableDataPrototypeInstanceRef,
                                                                      List<Feature> features)
    {
        if (transformerCache.VariableDataPrototypeInstanceReference.TryGetValue (variableDataPrototypeInstanceRef.Value, out var configurableObjects))
        {
            foreach (var configurableObject in configurableObjects)
            {
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
                // This runs outside the cluster check, so it applies to every object found under
                // the reference.
                MakeEthernetDataTypeElementCompositionAsConfigured (configurableObject);
            }
        }
    }

    /// <summary>
    /// Marks the transformed PDU of each cached triggering that has a port with the given id. If
    /// several ports share that id, the PDU is marked once per matching port.
    /// </summary>
    private void AddFeatureToConfiguredPdu (Ref pduTriggeringRef,
                                                                      Ref portRef,
                                                                      List<Feature> features)
    {
        if (transformerCache.PduTriggerings.TryGetValue (pduTriggeringRef.Value, out var configurableObjects))
        {
            // Cast throws if any entry under this key is not a PduTriggering, whereas OfType in
            // the non-frame handler skips such entries.
            foreach (var pduTriggering in configurableObjects.Cast<Model.PduTriggering> ())
            {
                foreach (var ecuPort in pduTriggering.Ports)
                {
                    // The cluster is taken from the transformed PDU, not from the port.
                    if (ecuPort.Id == portRef.Value
                        && pduTriggering.TransformedPdu.TryGetParent (out Model.Cluster? cluster))
                    {
                        var configurableObject = pduTriggering.TransformedPdu;
                        MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A gateway's own semantics choose its features, so no parent lookup is needed.
    /// </summary>
    private void AddFeaturesToFrameGateway (Ref gatewayReference,
                                            List<Feature> features)
    {
        if (transformerCache.FrameGateways.TryGetValue (gatewayReference.Value, out var configurableObjects))
        {
            foreach (var gateway in configurableObjects.Cast<Model.FrameGateway> ())
            {
                MarkConfigurableObjectAsConfiguredAndAddFeatures (features, gateway.Semantics, gateway);
            }
        }
    }

    /// <summary>
    /// Filters have no semantics of their own; the semantics of their parent frame gateway are
    /// used, and filters without such a parent are skipped.
    /// </summary>
    private void AddFeaturesToFrameGatewayFilter (Ref gatewayFilterReference,
                                            List<Feature> features)
    {
        if (transformerCache.FrameGatewayFilters.TryGetValue (gatewayFilterReference.Value, out var configurableObjects))
        {
            foreach (var gateway in configurableObjects.Cast<Model.FrameGatewayFilter> ())
            {
                if (gateway.TryGetParent<Model.FrameGateway> (out var parentFrameGateway))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, parentFrameGateway.Semantics, gateway);
                }
            }
        }
    }

    /// <summary>
    /// Matches by triggering only and marks each triggering's transformed PDU when that PDU has a
    /// cluster parent.
    /// </summary>
    private void AddFeatureToNonFrameBasedConfiguredPdu (Ref pduTriggeringRef,
                                                         List<Feature> features)
    {
        if (transformerCache.PduTriggerings.TryGetValue (pduTriggeringRef.Value, out var configurableObjects))
        {
            foreach (var pduTriggering in configurableObjects.OfType<Model.PduTriggering> ())
            {
                var configurableObject = pduTriggering.TransformedPdu;
                if (configurableObject.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Keeps a triggering only when its transformed PDU sits in a frame whose triggering id equals
    /// the frame reference, and that frame has a cluster parent. The cluster semantics come from
    /// the frame's parent.
    /// </summary>
    private void AddFeatureToConfiguredPduOfFrameTriggering (Ref pduTriggeringRef,
                                            Ref frameTriggeringRef,
                                            List<Feature> features)
    {
        if (transformerCache.PduTriggerings.TryGetValue (pduTriggeringRef.Value, out var configurableObjects))
        {
            foreach (var pduTriggering in configurableObjects.Cast<Model.PduTriggering> ())
            {
                if (pduTriggering.TransformedPdu.TryGetParent (out Model.Frame? frame)
                    && frame.FrameTriggering.Id == frameTriggeringRef.Value
                    && frame.TryGetParent (out Model.Cluster? cluster))
                {
                    // The triggering's own parent is marked here, not the transformed PDU; the
                    // cast throws unless that parent is a Pdu.
                    var configurableObject = (Model.Pdu) pduTriggering.Parent!;
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Marks a time domain when one of its ports has the referenced id, that port has a cluster
    /// parent, and the domain itself has a Pdu parent. Features are filtered by the port's cluster
    /// semantics.
    /// </summary>
    private void AddFeaturesToConfiguredGlobalTimeDomain (Ref globalTimeDomainRef, Ref portRef, List<Feature> features)
    {
        if (transformerCache.GlobalTimeDomains.TryGetValue (globalTimeDomainRef.Value, out var configurableObjects))
        {
            foreach (var globalTimeDomain in configurableObjects.OfType<Model.GlobalTimeDomain> ())
            {
                foreach (var port in globalTimeDomain.Ports)
                {
                    if (port.Id == portRef.Value
                        && port.TryGetParent (out Model.Cluster? cluster)
                        && globalTimeDomain.TryGetParent (out Model.Pdu? parentPdu))
                    {
                        MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, globalTimeDomain);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks the master up by its own reference and keeps it only when its connector reference
    /// string equals the connector reference value, so a master is configured only for its own
    /// connector.
    /// </summary>
    private void AddFeaturesToConfiguredEthernetTimeMaster (Ref ethernetCommunicationControllerRef, Ref timeMasterRef, List<Feature> features)
    {
        if (transformerCache.TimeMasters.TryGetValue (timeMasterRef.Value, out var configurableObjects))
        {
            foreach (var timeMaster in configurableObjects.OfType<EthernetTimeMaster> ())
            {
                if (timeMaster.ECUConnectorRef == ethernetCommunicationControllerRef.Value
                && timeMaster.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, timeMaster);
                }
            }
        }
    }

    /// <summary>
    /// Same as the time master handler, using the time slave dictionary.
    /// </summary>
    private void AddFeaturesToConfiguredEthernetTimeSlave (Ref ethernetCommunicationControllerRef, Ref timeSlaveRef, List<Feature> features)
    {
        if (transformerCache.TimeSlaves.TryGetValue (timeSlaveRef.Value, out var configurableObjects))
        {
            foreach (var timeSlave in configurableObjects.OfType<EthernetTimeSlave> ())
            {
                if (timeSlave.ECUConnectorRef == ethernetCommunicationControllerRef.Value
                && timeSlave.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, timeSlave);
                }
            }
        }
    }

    /// <summary>
    /// For the two-reference case: a signal under the mapping is marked when any PDU above it has
    /// the referenced triggering and the signal has a cluster parent.
    /// </summary>
    private void AddInspectionOrManipulationFeatureToConfiguredSignalOrSignalGroup (
            Ref signalToIPduMappingRef,
            Ref pduTriggeringRef,
            List<Feature> features)
    {
        if (transformerCache.SignalToIPduMappings.TryGetValue (signalToIPduMappingRef.Value, out var configurableObjects))
        {
            // The dictionary may hold null for a key; in that case nothing is marked.
            if (!(configurableObjects is null))
            {
                // Cast throws if the mapping's list holds anything other than Model.Signal.
                foreach (var signal in configurableObjects.Cast<Model.Signal> ())
                {
                    if (FindPduTriggering (signal, pduTriggeringRef.Value)
                        && signal.TryGetParent (out Model.Cluster? cluster))
                    {
                        MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, signal);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks up through successive Pdu parents and stops at the first whose triggering id equals
    /// the value. For example, a signal in PDU A (triggering t1) inside PDU B (triggering t2), with
    /// value t2: A fails, A becomes the current object, B matches and true is returned. The walk
    /// ends with false once no Pdu parent is found.
    /// </summary>
    bool FindPduTriggering (ITransformationObject transformationObject, string value)
    {
        while (transformationObject.TryGetParent(out Model.Pdu? pdu))
        {
            if (pdu.PduTriggering.Id == value)
            {
                return true;
            }
            // Moving to the PDU found lets the next TryGetParent look for a Pdu above it.
            transformationObject = pdu;
        }

        return false;
    }

    /// <summary>
    /// For the three-reference case: finds the mapping's objects in the cache and passes them on
    /// for triggering and frame matching.
    /// </summary>
    private void AddInspectionOrManipulationFeatureToConfiguredSignalOrSignalGroup (
        Ref signalToIPduMappingRef,
        Ref pduTriggeringRef,
        Ref frameTriggeringRef,
        List<Feature> features)
    {
        if (transformerCache.SignalToIPduMappings.TryGetValue (signalToIPduMappingRef.Value, out var configurableObjects))
        {
            AddInspectionOrManipulationFeatureToConfigurableObjects (pduTriggeringRef, frameTriggeringRef, features, configurableObjects);
        }
        else if (transformerCache.SignalToIPduMappings.TryGetValue (signalToIPduMappingRef.Value, out var configurableObjects1))
        {
            AddInspectionOrManipulationFeatureToConfigurableObjects (pduTriggeringRef, frameTriggeringRef, features, configurableObjects1);
        }
    }

    /// <summary>
    /// Each object must have a Pdu parent with the referenced PDU triggering, that PDU must have a
    /// Frame parent with the referenced frame triggering, and the frame must have a Cluster parent;
    /// only then is the object marked with that cluster's semantics. A null list marks nothing.
    /// </summary>
    private static void AddInspectionOrManipulationFeatureToConfigurableObjects (Ref pduTriggeringRef,
                                                                                 Ref frameTriggeringRef,
                                                                                 List<Feature> features,
                                                                                 List<IConfigurableObject>? configurableObjects)
    {
        if (configurableObjects != null)
        {
            foreach (var configurableObject in configurableObjects)
            {
                // The conditions short-circuit in order, so each TryGetParent runs only after the
                // previous link matched.
                if (configurableObject.TryGetParent (out Model.Pdu? pdu)
                    && pdu.PduTriggering.Id == pduTriggeringRef.Value
                    && pdu.TryGetParent (out Model.Frame? frame)
                    && frame.FrameTriggering.Id == frameTriggeringRef.Value
                    && frame.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, configurableObject);
                }
            }
        }
    }

    /// <summary>
    /// Checks signals and signal groups separately; each is marked once for every one of its ports
    /// whose id equals the port reference and which has a cluster parent. Features are filtered by
    /// the port's cluster semantics.
    /// </summary>
    private void AddFeatureToConfiguredSignalOrSignalGroup (
        Ref signalToIPduMappingRef,
        Ref portRef,
        List<Feature> features)
    {
        if (transformerCache.SignalToIPduMappings.TryGetValue (signalToIPduMappingRef.Value, out var configurableObjects))
        {
            foreach (var signal in configurableObjects.OfType<Model.Signal> ())
            {
                foreach (var port in signal.Ports)
                {
                    if (port.Id == portRef.Value
                        && port.TryGetParent (out Model.Cluster? cluster))
                    {
                        MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, signal);
                    }
                }
            }

            // Objects that are neither signals nor signal groups are skipped by OfType in both
            // loops.
            foreach (var signalGroup in configurableObjects.OfType<Model.SignalGroup>())
            {
                foreach (var port in signalGroup.Ports)
                {
                    if (port.Id == portRef.Value
                        && port.TryGetParent (out Model.Cluster? cluster))
                    {
                        MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, signalGroup);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only COM-serialized Ethernet data elements in the mapping's list are considered; the
    /// element's parent event id must equal the interface reference.
    /// </summary>
    private void AddFeatureToConfiguredComBasedEventParameters (
        Ref signalToIPduMappingRef,
        Ref eventRef,
        List<Feature> features)
    {
        if (transformerCache.SignalToIPduMappings.TryGetValue (signalToIPduMappingRef.Value, out var configurableObjects))
        {
            foreach (var arxmlElement in configurableObjects.OfType<EthernetDataTypeElementComSerialized> ())
            {
                if (arxmlElement.ParentEventId == eventRef.Value
                    && arxmlElement.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, arxmlElement);
                }
            }
        }
    }

    /// <summary>
    /// Virtual data elements found under the prototype are kept when their parent event id equals
    /// the interface reference and they have a cluster parent.
    /// </summary>
    private void AddFeatureToConfiguredVariableDataPrototype (
        Ref variableDataPrototypeRef,
        Ref senderReceiverInterfaceRef,
        List<Feature> features)
    {
        if (transformerCache.VariableDataPrototypeInstanceReference.TryGetValue (variableDataPrototypeRef.Value, out var configurableObjects))
        {
            foreach (var arxmlElement in configurableObjects.OfType<EthernetDataTypeElementVirtual> ())
            {
                if (arxmlElement.ParentEventId == senderReceiverInterfaceRef.Value
                    && arxmlElement.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, arxmlElement);
                    // Configured is true here only if the marker found matching features or the
                    // element was already configured; the whole nested composition is then marked
                    // as well.
                    if (arxmlElement.Configured) MakeEthernetDataTypeElementCompositionAsConfigured (arxmlElement);
                }
            }
        }
    }

    /// <summary>
    /// Found through the application data type dictionary; the element's id must equal that
    /// reference, its parent event must have the interface id, and the event's first data type
    /// element must be the referenced prototype. Only the record element itself gets features; its
    /// children are not marked.
    /// </summary>
    private void AddFeatureToConfiguredVariableDataPrototypeElements (
        Ref variableDataPrototypeRef,
        Ref senderReceiverInterfaceRef,
        Ref applicationDataTypeRef,
        List<Feature> features)
    {
        if (transformerCache.ApplicationDataTypeReference.TryGetValue (applicationDataTypeRef.Value, out var configurableObjects))
        {
            foreach (var arxmlElement in configurableObjects.OfType<EthernetDataTypeElementSomeIpSerialized> ())
            {
                if (arxmlElement.Id == applicationDataTypeRef.Value
                    && arxmlElement.TryGetParent (out Model.Cluster? cluster)
                    && arxmlElement.TryGetParent (out Model.Ethernet.EthernetEvent? ethernetEvent)
                    && ethernetEvent.Id == senderReceiverInterfaceRef.Value
                    && ethernetEvent.EthernetDataTypeElements.First().Id == variableDataPrototypeRef.Value)
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, arxmlElement);
                }
            }
        }
    }

    /// <summary>
    /// SOME/IP-serialized elements under the argument prototype are kept when their parent element
    /// id equals the client-server reference and they have a cluster parent.
    /// </summary>
    private void AddFeatureToConfiguredArgumentDataPrototypeInstance (
        Ref argumentDataPrototypeInstanceRef,
        Ref clientServerInstanceRef,
        List<Feature> features)
    {
        if (transformerCache.ArgumentDataPrototypeInstanceReference.TryGetValue (argumentDataPrototypeInstanceRef.Value, out var configurableObjects))
        {
            foreach (var arxmlElement in configurableObjects.OfType<EthernetDataTypeElementSomeIpSerialized> ())
            {
                if (arxmlElement.ParentElementId == clientServerInstanceRef.Value
                    && arxmlElement.TryGetParent (out Model.Cluster? cluster))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, arxmlElement);
                    // As for variable prototypes, the nested composition is marked only after the
                    // element itself became configured.
                    if (arxmlElement.Configured) MakeEthernetDataTypeElementCompositionAsConfigured (arxmlElement);
                }
            }
        }
    }

    /// <summary>
    /// Like the variable prototype element case, but the parent is a method, and the argument
    /// prototype may be any of the method's data type elements, not only the first.
    /// </summary>
    private void AddFeatureToConfiguredArgumentDataPrototypeInstanceElements (
    Ref argumentDataPrototypeRef,
    Ref clientServerInstanceRef,
    Ref applicationDataTypeRef,
    List<Feature> features)
    {
        if (transformerCache.ApplicationDataTypeReference.TryGetValue (applicationDataTypeRef.Value, out var configurableObjects))
        {
            foreach (var arxmlElement in configurableObjects.OfType<EthernetDataTypeElementSomeIpSerialized> ())
            {
                if (arxmlElement.Id == applicationDataTypeRef.Value
                    && arxmlElement.TryGetParent (out Model.Cluster? cluster)
                    && arxmlElement.TryGetParent (out Model.Ethernet.EthernetMethod? ethernetMethod)
                    && ethernetMethod.Id == clientServerInstanceRef.Value
                    && ethernetMethod.EthernetDataTypeElements.Any (elem => elem.Id == argumentDataPrototypeRef.Value))
                {
                    MarkConfigurableObjectAsConfiguredAndAddFeatures (features, cluster.Semantics, arxmlElement);
                }
            }
        }
    }

    /// <summary>
    /// Shared by every handler. Only features whose bus configuration part is in the given
    /// semantics are used. For example, with semantics X and features for parts X and Y, only the X
    /// feature is appended. When none match, the object, its parents and its list stay unchanged.
    /// </summary>
    private static void MarkConfigurableObjectAsConfiguredAndAddFeatures (List<Feature> features, List<string>? clusterSemantics, IConfigurableObject configurableObject)
    {
        var featuresForGivenSemantics = GetFeaturesForGivenSemantics (features, clusterSemantics);

        if (featuresForGivenSemantics.Any ())
        {
            // The flags are set before the features are appended, and parents are marked too, so
            // an ancestor reads as configured once any descendant has matching features.
            configurableObject.Configured = true;
            configurableObject.MarkParentsAsConfigured(true);
            // Features are appended, not replaced, so an object matched by several references or
            // instances gathers features from each, repeats included.
            configurableObject.Features.AddRange (featuresForGivenSemantics);
        }
    }

    /// <summary>
    /// Marks the element, its parents, and recursively every nested data type element as
    /// configured, without adding features. The cast throws if the object is not an
    /// EthernetDataTypeElementBase.
    /// </summary>
    private static void MakeEthernetDataTypeElementCompositionAsConfigured (IConfigurableObject variableDataPrototypeInstance)
    {
        var variablePrototypeInstance = (EthernetDataTypeElementBase) variableDataPrototypeInstance;
        variablePrototypeInstance.Configured = true;
        variablePrototypeInstance.MarkParentsAsConfigured(true);

        // An element with no children ends the recursion.
        if (variablePrototypeInstance.EthernetDataTypeElements.Any ())
        {
            foreach (var childEthernetDataTypeElement in variablePrototypeInstance.EthernetDataTypeElements)
            {
                MakeEthernetDataTypeElementCompositionAsConfigured (childEthernetDataTypeElement);
            }
        }
    }

    /// <summary>
    /// Builds a new list of the matching features in their original order; the instance's own
    /// feature list is not changed.
    /// </summary>
    private static List<Feature> GetFeaturesForGivenSemantics (List<Feature> configuredInstanceFeatures, IList<string>? semantics)
    {
        return [.. configuredInstanceFeatures.Where (feature => semantics.Contains (feature.BusConfigurationPart))];
    }
}
