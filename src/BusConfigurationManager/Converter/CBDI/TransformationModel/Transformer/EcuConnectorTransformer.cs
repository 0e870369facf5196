/*
 * For one transformed channel, runs an EcuPortTransformer on each in-port and then each out-port
 * of an ECU connector. The frames each port yields are appended to the channel's frame list, so
 * in-port frames precede out-port frames. Frames accumulate across calls on the same instance,
 * because the channel is fixed at construction.
 */
using System.Diagnostics.CodeAnalysis;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;
using PortDirection = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.PortDirection;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

#region NuGet Packages
#endregion NuGet Packages

[ExcludeFromCodeCoverage]
internal class EcuConnectorTransformer
{
    #region Attributes

    /// <summary>
    /// Receives the frames from every port; shared by all DoTransform calls on this instance.
    /// </summary>
    private readonly Channel transformedChannel;
    private readonly ITransformerCache transformerCache;
    private readonly ICluster cluster;

    #endregion Attributes
    
    #region Constructors

    internal EcuConnectorTransformer(Channel transformedChannel, ITransformerCache transformerCache, ICluster cluster)
    {
        this.transformedChannel = transformedChannel;
        this.transformerCache = transformerCache;
        this.cluster = cluster;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Returns nothing; its only effect is the frames appended to the channel.
    /// </summary>
    internal void DoTransform(IECUConnector ecuConnector)
    {
        foreach (var inPort in ecuConnector.InPorts)
        {
            TransformEcuPort(ecuConnector, inPort, PortDirection.In);
        }

        foreach (var outPort in ecuConnector.OutPorts)
        {
            TransformEcuPort(ecuConnector, outPort, PortDirection.Out);
        }
    }

    private void TransformEcuPort(IECUConnector ecuConnector, IECUPort ecuPort, PortDirection portDirection)
    {
        // A new port transformer is created for each port, and the direction tells it how to treat
        // that port.
        EcuPortTransformer ecuPortTransformer = new EcuPortTransformer(transformedChannel, ecuPort, portDirection, cluster, ecuConnector, transformerCache);
        EcuPortTransformerResult ecuPortTransformerResult = ecuPortTransformer.DoTransform();

        // Ports that yield no frames leave the channel unchanged.
        if (ecuPortTransformerResult.Frames.Any())
        {
            transformedChannel.Frames.AddRange(ecuPortTransformerResult.Frames);
        }
    }
    #endregion Methods
}
