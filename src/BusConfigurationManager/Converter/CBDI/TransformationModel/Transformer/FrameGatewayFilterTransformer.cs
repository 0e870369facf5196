/*
 * Builds the model object for a gateway filter under an existing frame gateway, labels it with the
 * controller name given at construction, and registers it in the shared transformer cache. Each
 * call to DoTransform creates a new filter object and passes it through the cache's AddOrUpdate
 * method.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class FrameGatewayFilterTransformer
{
    private readonly FrameGateway parent;
    private readonly IPackage gatewayFilterPackage;
    private readonly ITransformerCache transformerCache;
    private readonly string controllerName;

    public FrameGatewayFilterTransformer(FrameGateway parent, IPackage gatewayFilterPackage,
        ITransformerCache transformerCache, string controllerName)
    {
        this.parent = parent;
        this.gatewayFilterPackage = gatewayFilterPackage;
        this.transformerCache = transformerCache;
        this.controllerName = controllerName;
    }
    /// <summary>
    /// Sets ControllerName before the object goes into the cache, so the cached filter already
    /// carries it.
    /// </summary>
    public FrameGatewayFilterTransformerResult DoTransform()
    {
        var frameGatewayFilter = new FrameGatewayFilter(parent, gatewayFilterPackage);
        frameGatewayFilter.ControllerName = controllerName;

        transformerCache.FrameGatewayFilters.AddOrUpdateConfigurableObjectToCache(frameGatewayFilter);

        return new FrameGatewayFilterTransformerResult(frameGatewayFilter);
    }
}
