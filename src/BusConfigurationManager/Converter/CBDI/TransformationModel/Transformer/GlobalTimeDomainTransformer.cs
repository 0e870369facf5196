/*
 * Transforms a global time domain only if its PDU triggering reaches relevant ECU ports, as
 * decided by the injected IRelevantPortProvider. On success it creates the GlobalTimeDomain model,
 * registers it in the cache and adds one EcuPort child per receiving port. Otherwise it returns an
 * empty result and caches nothing. PduCreator calls it once for each time domain on a PDU
 * triggering.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class GlobalTimeDomainTransformer
{
    private readonly IRelevantPortProvider relevantPortProvider;
    private readonly ITransformerCache transformerCache;

    internal GlobalTimeDomainTransformer(ITransformerCache transformerCache,
        IRelevantPortProvider relevantPortProvider)
    {
        this.relevantPortProvider = relevantPortProvider;
        this.transformerCache = transformerCache;
    }

    internal GlobalTimeDomainTransformerResult DoTransform(ITransformationObject parent,
        IGlobalTimeDomain globalTimeDomain)
    {
        // The domain is judged by its GlobalTimeDomainPduTriggering, not by the PDU it is attached
        // to.
        if (relevantPortProvider.TryGetEcuPorts(globalTimeDomain.GlobalTimeDomainPduTriggering,
                out var receivingEcuPorts))
        {
            var transformedGlobalTimeDomain = new GlobalTimeDomain(parent, globalTimeDomain);

            // The cache call comes before the ports loop, so the cache receives the object before
            // any Ports are added.
            transformerCache.GlobalTimeDomains.AddOrUpdateConfigurableObjectToCache(transformedGlobalTimeDomain);

            foreach (var ecuPort in receivingEcuPorts)
                transformedGlobalTimeDomain.Ports.Add(new EcuPort(transformedGlobalTimeDomain, ecuPort));

            return new GlobalTimeDomainTransformerResult(transformedGlobalTimeDomain);
        }

        return GlobalTimeDomainTransformerResult.Empty();
    }
}
