/*
 * Turns one service instance into an EthernetService and fills its event groups and methods
 * through per-item transformers. Each of these gets the new service as parent and shares this
 * instance's cache. Provided instances use the provided event-group transformer and required ones
 * the required transformer, while methods go through the same method transformer in both cases. An
 * instance of neither kind yields a service with no groups or methods. The service is added to the
 * cache's service-instance reference only after its children are attached.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class EthernetServiceInstanceTransformer
{
    /// <summary>
    /// Handed to the EthernetService as its parent; the cache is passed on to every child
    /// transformer.
    /// </summary>
    private readonly ITransformationObject parent;
    private readonly IServiceInstance serviceInstance;
    private readonly ITransformerCache transformerCache;

    public EthernetServiceInstanceTransformer(ITransformationObject parent, IServiceInstance serviceInstance, ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.serviceInstance = serviceInstance;
        this.transformerCache = transformerCache;
    }

    public EthernetServiceInstanceTransformerResult DoTransform()
    {
        var ethernetService = new EthernetService(parent, serviceInstance);

        // The provided check runs first, so an instance that implements both interfaces is handled
        // only as provided.
        if (serviceInstance is IProvidedSomeipServiceInstance providedServiceInstance)
        {
            // Null collections are skipped rather than iterated; each child result is appended in
            // the source order.
            if (providedServiceInstance.ProvidedEventGroups != null)
            {
                foreach (IProvidedSomeipEventGroup providedServiceInstanceProvidedEventGroup in providedServiceInstance.ProvidedEventGroups)
                {
                    var transformer = new ProvidedEthernetEventGroupTransformer(ethernetService, providedServiceInstanceProvidedEventGroup, transformerCache);

                    var eventGroupResult = transformer.DoTransform();
                    ethernetService.EthernetEventGroups.Add(eventGroupResult.EthernetEventGroup);
                }
            }

            if (providedServiceInstance.SomeipMethods != null)
            {
                foreach (ISomeipMethod someipMethod in providedServiceInstance.SomeipMethods)
                {
                    var transformer = new EthernetMethodTransformer(ethernetService, someipMethod, transformerCache);

                    var methodResult = transformer.DoTransform();
                    ethernetService.EthernetMethods.Add(methodResult.EthernetMethod);
                }
            }
        }
        else
        {
            // The as-cast gives null for any other kind of instance, which leaves the service
            // empty.
            IRequiredSomeipServiceInstance? requiredServiceInstance = serviceInstance as IRequiredSomeipServiceInstance;

            if (requiredServiceInstance != null)
            {
                if (requiredServiceInstance.RequiredEventGroups != null)
                {
                    foreach (var requiredServiceInstanceRequiredEventGroup in requiredServiceInstance.RequiredEventGroups)
                    {
                        var transformer = new RequiredEthernetEventGroupTransformer(ethernetService, requiredServiceInstanceRequiredEventGroup, this.transformerCache);

                        var eventGroupResult = transformer.DoTransform();
                        ethernetService.EthernetEventGroups.Add(eventGroupResult.EthernetEventGroup);
                    }
                }

                if (requiredServiceInstance.SomeipMethods != null)
                {
                    foreach (ISomeipMethod someipMethod in requiredServiceInstance.SomeipMethods)
                    {
                        var transformer = new EthernetMethodTransformer(ethernetService, someipMethod, transformerCache);

                        var methodResult = transformer.DoTransform();
                        ethernetService.EthernetMethods.Add(methodResult.EthernetMethod);
                    }
                }
            }
        }

        // Registration happens after both loops, whichever branch ran, including for an empty
        // service.
        this.transformerCache.ServiceInstanceReference.AddOrUpdateConfigurableObjectToCache(ethernetService);

        return new EthernetServiceInstanceTransformerResult(ethernetService);
    }
}
