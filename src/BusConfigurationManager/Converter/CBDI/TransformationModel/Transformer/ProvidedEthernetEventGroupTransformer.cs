/*
 * Builds an EthernetEventGroup model for a provided SOME/IP event group. It transforms each of the
 * group's events with EthernetEventTransformer and adds the results to the group's EthernetEvents.
 * The finished group is then registered in the cache's EventGroupInstanceReference collection.
 * Every event transformer receives the new group as its parent and the same cache, so event-level
 * caching and group-level caching share one store.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class ProvidedEthernetEventGroupTransformer
{
    private readonly ITransformationObject parent;
    private readonly IProvidedSomeipEventGroup? ethernetEventGroup;
    private readonly ITransformerCache transformerCache;

    public ProvidedEthernetEventGroupTransformer(ITransformationObject parent,
        IProvidedSomeipEventGroup? ethernetEventGroup, ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.ethernetEventGroup = ethernetEventGroup;
        this.transformerCache = transformerCache;
    }

    public EthernetEventGroupTransformerResult DoTransform()
    {
        var ethernetEventGroupInstanceReference = new EthernetEventGroup(parent, ethernetEventGroup);
        // A null Events collection skips the loop, and the group is still cached and returned with
        // no events.
        if (ethernetEventGroup!.Events != null)
        {
            foreach (var ethernetEvent in ethernetEventGroup.Events)
            {
                var transformer = new EthernetEventTransformer(ethernetEventGroupInstanceReference, ethernetEvent,
                    transformerCache);
                var result = transformer.DoTransform();
                // Every transformer result's EthernetEvent is added without a null check, unlike
                // the filtering done on PDU results.
                ethernetEventGroupInstanceReference.EthernetEvents.Add(result.EthernetEvent);
            }
        }

        // Caching happens after the loop, so the group already holds its events when it is passed
        // to the cache.
        transformerCache.EventGroupInstanceReference.AddOrUpdateConfigurableObjectToCache(
            ethernetEventGroupInstanceReference);

        return new EthernetEventGroupTransformerResult(ethernetEventGroupInstanceReference);
    }
}
