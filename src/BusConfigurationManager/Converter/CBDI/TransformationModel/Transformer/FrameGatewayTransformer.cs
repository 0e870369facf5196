/*
 * Wraps a virtual gateway package in a FrameGateway model object under the given parent and
 * registers it in the shared cache's FrameGateways collection. The result object hands that
 * gateway back to the caller, which can then use it as the parent for filter transformers.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class FrameGatewayTransformer
{
    private readonly ITransformationObject parent;
    private readonly IPackage virtualGatewayPackage;
    private readonly ITransformerCache transformerCache;

    public FrameGatewayTransformer(ITransformationObject parent, IPackage virtualGatewayPackage,
        ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.virtualGatewayPackage = virtualGatewayPackage;
        this.transformerCache = transformerCache;
    }

    /// <summary>
    /// Each call builds a new FrameGateway and passes it to the cache's AddOrUpdate method, then
    /// returns it in the result.
    /// </summary>
    public FrameGatewayTransformerResult DoTransform()
    {
        var frameGateway = new FrameGateway(parent, virtualGatewayPackage);

        transformerCache.FrameGateways.AddOrUpdateConfigurableObjectToCache(frameGateway);

        return new FrameGatewayTransformerResult(frameGateway);
    }
}
