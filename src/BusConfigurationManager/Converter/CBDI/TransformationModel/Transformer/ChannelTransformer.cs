/*
 * Builds a transformed Channel from a bus channel and fills it with the objects derived from that
 * channel. Ethernet channels get PDUs from their static socket connections, plus Ethernet services
 * and time masters and slaves from each Ethernet ECU connector bound to the same communication
 * controller. Other channel types are handed to an EcuConnectorTransformer for the single ECU
 * connector given. The new Channel is the parent passed to the nested transformers, and all of
 * them share the transformer cache.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;
using PortDirection = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.PortDirection;
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;
#region NuGet Packages
#endregion NuGet Packages

internal class ChannelTransformer
{
    #region Attributes

    /// <summary>
    /// Parent of the transformed Channel; nested transformers receive the Channel itself instead.
    /// </summary>
    private readonly ITransformationObject parent;
    private readonly ITransformerCache transformerCache;
    private readonly IChannel channel;
    private readonly ICluster cluster;
    private readonly IECUConnector ecuConnector;
    /// <summary>
    /// Selects which ECU connectors of an Ethernet channel contribute services and time domains.
    /// </summary>
    private readonly ICommunicationController communicationController;

    #endregion Attributes
    
    #region Constructors

    internal ChannelTransformer(ITransformationObject parent, ITransformerCache transformerCache, IChannel channel, ICluster cluster, IECUConnector ecuConnector, ICommunicationController communicationController)
    {
        this.parent = parent;
        this.transformerCache = transformerCache;
        this.channel = channel;
        this.cluster = cluster;
        this.ecuConnector = ecuConnector;
        this.communicationController = communicationController;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Transforms a <see cref="IChannel"/>
    /// </summary>
    internal ChannelTransformerResult DoTransform()
    {
        // Created first so it can act as parent for each nested transformer before its collections
        // are filled.
        Channel transformedChannel = new Channel(parent, channel);

        if (channel is IEthernetChannel ethernetChannel)
        {
            if (ethernetChannel.StaticSocketConnections != null)
            {
                // Each connection is transformed with this transformer's ECU connector and
                // controller, and its PDUs are appended in connection order.
                foreach (var staticSocketConnection in ethernetChannel.StaticSocketConnections)
                {
                    StaticSocketConnectionTransformer staticSocketConnectionTransformer = new StaticSocketConnectionTransformer(transformedChannel, staticSocketConnection, transformerCache, ecuConnector, communicationController);
                    var socketTransformerResult = staticSocketConnectionTransformer.DoTransform();

                    if (socketTransformerResult.PDUs.Any())
                    {
                        transformedChannel.PDUs.AddRange(socketTransformerResult.PDUs);
                    }
                }
            }

            // Unlike the socket connections, which use the single ecuConnector, services and time
            // domains come from every Ethernet connector on this channel bound to the same
            // controller; per connector, application endpoints are handled before time domains.
            foreach (var ethernetEcuConnector in AllEcuConnectorsBoundToCommunicationController())
            {
                HandleApplicationEndpoints(ethernetEcuConnector, transformedChannel);
                HandleGlobalTimeDomains(ethernetEcuConnector, transformedChannel);
            }
        }
        else
        {
            // For other channel types only the ECU connector passed in is transformed, with the
            // new Channel as its parent.
            EcuConnectorTransformer ecuConnectorTransformer = new EcuConnectorTransformer(transformedChannel, transformerCache, cluster);
            ecuConnectorTransformer.DoTransform(ecuConnector);
        }

        return new ChannelTransformerResult(transformedChannel);
    }

    private void HandleGlobalTimeDomains(IEthernetECUConnector ecuConnector, Channel transformedChannel)
    {
        // Masters are processed before slaves; a transformer returning a null master or slave adds
        // nothing to the channel.
        foreach (IGlobalTimeMaster globalTimeMaster in ecuConnector.GlobalTimeMasters)
        {
            EthernetTimeMasterTransformer ethernetTimeMasterTransformer = new EthernetTimeMasterTransformer(transformedChannel, ecuConnector, transformerCache, globalTimeMaster);

            EthernetTimeMasterTransformerResult result = ethernetTimeMasterTransformer.DoTransform();

            if (result.TimeMaster != null)
            {
                transformedChannel.EthernetTimeMasters.Add(result.TimeMaster);
            }
        }

        foreach (IGlobalTimeSlave globalTimeSlave in ecuConnector.GlobalTimeSlaves)
        {
            EthernetTimeSlaveTransformer ethernetTimeSlaveTransformer = new EthernetTimeSlaveTransformer(transformedChannel, ecuConnector, transformerCache, globalTimeSlave);

            EthernetTimeSlaveTransformerResult result = ethernetTimeSlaveTransformer.DoTransform();

            if (result.TimeSlave != null)
            {
                transformedChannel.EthernetTimeSlaves.Add(result.TimeSlave);
            }
        }
    }

    private void HandleApplicationEndpoints(IEthernetECUConnector ethernetEcuConnector, Channel transformedChannel)
    {
        if (ethernetEcuConnector.ApplicationEndpoints != null)
        {
            foreach (var applicationEndpoint in ethernetEcuConnector.ApplicationEndpoints)
            {
                // Endpoints without local service instances are skipped before any transformer is
                // created; the Any check only avoids an empty AddRange.
                if (applicationEndpoint.LocalServiceInstances != null)
                {
                    ApplicationEndpointTransformer applicationEndpointTransformer = new ApplicationEndpointTransformer(transformedChannel, applicationEndpoint, transformerCache);

                    ApplicationEndpointTransformerResult result = applicationEndpointTransformer.DoTransform();
                    if (result.EthernetServices.Any())
                    {
                        transformedChannel.EthernetServices.AddRange(result.EthernetServices);
                    }
                }
            }
        }
    }

    private IEnumerable<IEthernetECUConnector> AllEcuConnectorsBoundToCommunicationController()
    {
        // The filter is deferred and runs when DoTransform enumerates it: connectors whose
        // CommunicationController equals (==) the stored controller are kept, then OfType drops
        // non-Ethernet ones. With connectors A and B on controller X and C on Y, transforming for
        // X yields A and B if both are Ethernet connectors.
        return this.channel.EcuConnectors.Where(x => x.CommunicationController == communicationController).OfType<IEthernetECUConnector>();
    }
    #endregion Methods
}
