/*
 * Creates the transformed communication controller for one network node, registers it with the
 * node and the shared cache, and then transforms the channel beneath it. The ChannelTransformer
 * receives the new controller as parent and the source controller as the one whose ECU connectors
 * are gathered, and the resulting channel is added to the new controller's channel list.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;
#region NuGet Packages
#endregion NuGet Packages

internal class CommunicationControllerTransformer
{
    #region Attributes
    /// <summary>
    /// Network node whose CommunicationController collection receives the new controller.
    /// </summary>
    private readonly NetworkNode parent;
    private readonly ICommunicationController ecuConnectorCommunicationController;
    private readonly ITransformerCache transformerCache;
    private readonly IChannel channel;
    private readonly ICluster cluster;
    private readonly IECUConnector ecuConnector;

    #endregion Attributes

    #region Constructors

    public CommunicationControllerTransformer(NetworkNode parent, ICommunicationController ecuConnectorCommunicationController, 
        ITransformerCache transformerCache, IChannel channel, ICluster cluster, IECUConnector ecuConnector)
    {
        this.parent = parent;
        this.ecuConnectorCommunicationController = ecuConnectorCommunicationController;
        this.transformerCache = transformerCache;
        this.channel = channel;
        this.cluster = cluster;
        this.ecuConnector = ecuConnector;
    }

    #endregion Constructors

    #region Methods

    public void DoTransform()
    {

        // The controller is added to the parent and the cache before the channel is transformed,
        // so it is already registered while the channel and its nested objects are built.
        CommunicationController communicationController = new(parent, ecuConnectorCommunicationController);
        parent.CommunicationController.Add(communicationController);
        transformerCache.CommunicationControllers.AddOrUpdateConfigurableObjectToCache(communicationController);

        ChannelTransformer channelTransformer = new (communicationController, transformerCache, channel, cluster, ecuConnector, ecuConnectorCommunicationController);
        ChannelTransformerResult channelTransformerResult = channelTransformer.DoTransform();

        // A single run adds at most one channel to the controller.
        if (channelTransformerResult.Channel != null)
        {
            communicationController.Channels.Add(channelTransformerResult.Channel);
        }
    }

    #endregion Methods
}
