/*
 * Builds a tree of transformed objects from bus access requests. Each request is mapped to a bus
 * type and filed under one Hardware per bus type in HardwareList. Within that hardware it gets a
 * physical bus access keyed by short name, and a cluster keyed by the referenced id. Gateway
 * requests whose reference resolves to a frame gateway filter package also create or reuse a frame
 * gateway and append a filter to it. Clusters are built through GetTransformedCluster, which
 * registers them in the shared transformer cache and adds one network node per usable ECU
 * connector. HardwareList persists across DoTransform calls, so later calls merge into objects
 * already built.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.Common.BusData.Model.Interfaces;
using Hardware = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Hardware;
using EEndianness = torneTec.Common.BusData.Model.Interfaces.EEndianness;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel;
#region NuGet Packages
#endregion NuGet Packages

internal class ModelTransformer
{
    #region Attributes

    /// <summary>
    /// Source model queried by identifier for frame gateway filter packages, clusters and systems.
    /// </summary>
    private readonly IModel currentDataModel;
    /// <summary>
    /// Shared with every sub-transformer created here; built clusters are registered in it.
    /// </summary>
    private readonly ITransformerCache transformerCache;
    private readonly IErrorMessageService errorMessageService;

    #endregion Attributes
    
    #region Properties

    /// <summary>
    /// Holds at most one entry per bus type, because DoTransform only adds hardware after
    /// SingleOrDefault finds none for that bus type.
    /// </summary>
    internal IList<Hardware> HardwareList { get; } = new List<Hardware>();

    #endregion Properties
    
    #region Constructors

    internal ModelTransformer(IModel currentDataModel, ITransformerCache transformerCache, IErrorMessageService errorMessageService)
    {
        this.currentDataModel = currentDataModel;
        this.transformerCache = transformerCache;
        this.errorMessageService = errorMessageService;
    }

    #endregion Constructors
    
    #region Methods

    /// <summary>
    /// The flag is stored only on physical bus accesses created during this call; accesses found
    /// from earlier requests keep their existing value.
    /// </summary>
    internal void DoTransform(IList<BusAccessRequest> busAccessRequests, bool wasUpdatedFromMappingFile)
    {
        foreach (var busAccessRequest in busAccessRequests)
        {
            BusType usedBusType = GetUsedBusType(busAccessRequest);
            Hardware hardware = HardwareList.SingleOrDefault(a => a.BusType == usedBusType);

            if (hardware == null)
            {
                string idOfHardware = GetHardwareId(usedBusType);

                // Created with a null parent, so the hardware is the root of its subtree.
                hardware = new Hardware(null, usedBusType, idOfHardware);
                HardwareList.Add(hardware);
            }
            
            // Runs only when the request's reference resolves to a filter package; other gateway
            // requests fall through to cluster handling alone.
            if (busAccessRequest.BusConfigurationPart.Equals(BusConfigurationPart.GATEWAYS)
                && currentDataModel.GetFrameGatewayFilterPackageByIdentifier(busAccessRequest.Ref.Value) is IPackage frameGatewayFilterPackage)
            {
                FrameGateway frameGateway = null;
                // The gateway is two package levels up: filter package, then its parent, then that
                // parent's parent.
                IPackage frameGatewayPackage = frameGatewayFilterPackage.ParentPackage.ParentPackage;

                frameGateway = hardware.FrameGateways.Where(fg => fg.Id == frameGatewayPackage.ID).SingleOrDefault();

                if (frameGateway == null)
                {
                    frameGateway = GetTransformedFrameGateway(hardware, frameGatewayPackage);
                    // Semantics are set only when the gateway is first created; later requests
                    // that reuse the gateway add nothing to it, unlike clusters.
                    frameGateway.Semantics = new List<string>() { busAccessRequest.BusConfigurationPart.ToString() };
                    hardware.FrameGateways.Add(frameGateway);
                }

                // A new filter is transformed and appended on every matching request, even when
                // the same filter package was handled before.
                FrameGatewayFilter frameGatewayFilter = GetTransformedFrameGatewayFilter(frameGateway, frameGatewayFilterPackage, busAccessRequest);
                frameGateway.FrameGatewayFilters.Add(frameGatewayFilter);

            }
            // Requests with the same short name on the same bus type share one physical bus
            // access.
            PhysicalBusAccess physicalBusAccess = hardware.PhysicalBusAccesses.SingleOrDefault(a => a.Id == busAccessRequest.SHORTNAME);


            if (physicalBusAccess == null)
            {
                physicalBusAccess = new PhysicalBusAccess(hardware, busAccessRequest.SHORTNAME);
                physicalBusAccess.WasUpdatedFromMappingFile = wasUpdatedFromMappingFile;
                hardware.PhysicalBusAccesses.Add(physicalBusAccess);
            }

            // The same reference value is used above as a filter package identifier and here as a
            // cluster identifier.
            string expectedClusterId = busAccessRequest.Ref.Value;
            var cluster = physicalBusAccess.Clusters.SingleOrDefault(a => a.Id == expectedClusterId);

            if (cluster == null)
            {
                // Read before the cluster lookup, but applied only when a new cluster is actually
                // created.
                EEndianness containerIpduHeaderByteOrder = GetSystemContainerIPduHeaderByteOrderOrDefault();
                var extractedCluster = currentDataModel.GetClusterByIdentifier(expectedClusterId);
                // If the identifier does not resolve to a cluster, nothing is added and the
                // request leaves no cluster behind.
                if (extractedCluster is not null)
                {
                    cluster = GetTransformedCluster(physicalBusAccess, extractedCluster);
                    physicalBusAccess.Clusters.Add(cluster);
                    cluster.ContainerIPduHeaderByteOrder = containerIpduHeaderByteOrder;
                    cluster.Semantics = new List<string>() { busAccessRequest.BusConfigurationPart.ToString() };                    
                }
            }
            else
            {
                // Parts are appended without a duplicate check; two requests for the same cluster
                // with the same part list it twice.
                cluster.Semantics.Add(busAccessRequest.BusConfigurationPart.ToString());
            }
        }
    }

    /// <summary>
    /// Returns only the gateway from the transformer result; the caller decides whether to add it
    /// to the hardware.
    /// </summary>
    internal FrameGateway GetTransformedFrameGateway(Hardware hardware, IPackage extractedFrameGatewayPackage)
    {
        var frameGatewayTransformer = new FrameGatewayTransformer(hardware, extractedFrameGatewayPackage, transformerCache);
        FrameGatewayTransformerResult frameGatewayTransformerResult = frameGatewayTransformer.DoTransform();

        return frameGatewayTransformerResult.FrameGateway;
    }

    internal FrameGatewayFilter GetTransformedFrameGatewayFilter(FrameGateway frameGateway, IPackage extractedFrameGatewayFilterPackage, BusAccessRequest busAccessRequest)
    {
        var frameGatewayFilterTransformer = new FrameGatewayFilterTransformer(frameGateway, extractedFrameGatewayFilterPackage, transformerCache, busAccessRequest.SHORTNAME);
        FrameGatewayFilterTransformerResult frameGatewayFilterTransformerResult = frameGatewayFilterTransformer.DoTransform();

        return frameGatewayFilterTransformerResult.FrameGatewayFilter;
    }

    /// <summary>
    /// The new cluster is registered in the cache before any of its network nodes are transformed.
    /// </summary>
    internal Cluster GetTransformedCluster(PhysicalBusAccess parent, ICluster cluster)
    {
        Cluster transformedCluster = new Cluster(parent, cluster);
        transformerCache.Cluster.AddOrUpdateConfigurableObjectToCache(transformedCluster);

        foreach (IChannel channel in cluster.Channels)
        {
            foreach (IECUConnector ecuConnector in channel.EcuConnectors)
            {
                IECU ecu = ecuConnector.ECU;
                ICommunicationController communicationController = ecuConnector.CommunicationController;

                // Connectors missing either their ECU or their communication controller are
                // skipped without producing a node or a log entry.
                if (ecu is null || communicationController is null)
                {
                    continue;
                }

                try
                {
                    NetworkNode networkNode = new NetworkNode(transformedCluster, ecu);
                    var communicationControllerTransformer = new CommunicationControllerTransformer(networkNode, communicationController, transformerCache, channel, cluster, ecuConnector);
                    communicationControllerTransformer.DoTransform();

                    // The node is added only after the controller transformer finishes; if it
                    // throws, the node is dropped and the ECU short name and exception message are
                    // logged.
                    transformedCluster.NetworkNodes.Add(networkNode);
                }
                catch (Exception ex)
                {
                    string[] args = new string[] {ecu.ShortName, ex.Message };
                    // When no error service was supplied, failures are dropped without a log
                    // entry.
                    errorMessageService?.AddToLogView((int)TraceId.LogToCommunicationControllerFailed, Severity.Error, args);
                }
            }
        }
        return transformedCluster;
    }

    private EEndianness GetSystemContainerIPduHeaderByteOrderOrDefault()
    {
        // Byte-order with value = 1 means big_endian.
        var containerIpduHeaderByteOrder = EEndianness.Implicit;

        // I only search for the systems because I assume that all systems have the same IpduHeaderByteOrder.
        // Every Navigator-Bus-Configuration-fileset should have one system.
        var extractedSystem = currentDataModel.GetSystems().FirstOrDefault();
        if (extractedSystem is not null && extractedSystem.ContainerIPDUHeaderByteOrder_isSet)
        {
            containerIpduHeaderByteOrder = extractedSystem.ContainerIPDUHeaderByteOrder;
        }

        return containerIpduHeaderByteOrder;
    }

    /// <summary>
    /// Any DEST value other than the three listed, including an unexpected one, falls back to CAN.
    /// </summary>
    private BusType GetUsedBusType(BusAccessRequest xmlBusAccessRequest)
    {
        return xmlBusAccessRequest.Ref.DEST switch
        {
            "CAN-CLUSTER" => BusType.CAN,
            "LIN-CLUSTER" => BusType.Lin,
            "ETHERNET-CLUSTER" => BusType.Ethernet,
            _ => BusType.CAN
        };
    }

    /// <summary>
    /// The CAN token is also the fallback for any other bus type.
    /// </summary>
    private string GetHardwareId(BusType usedBusType)
    {
        return usedBusType switch
        {
            BusType.CAN => Tokens.BusManagerSpecificTokens.RtCanHw,
            BusType.Lin => Tokens.BusManagerSpecificTokens.RtLinHw,
            BusType.Ethernet => Tokens.BusManagerSpecificTokens.RtEthernetHw,
            _ => Tokens.BusManagerSpecificTokens.RtCanHw
        };
    }

    #endregion Methods
}
