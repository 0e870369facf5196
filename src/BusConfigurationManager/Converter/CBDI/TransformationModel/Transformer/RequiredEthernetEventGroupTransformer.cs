/*
 * Builds an EthernetEventGroup model object for a required SOME/IP event group and fills it with
 * one transformed event per source event. It then registers the group in the shared transformer
 * cache. DoTransform creates the group first, so each EthernetEventTransformer receives it as its
 * parent. Only after all events are added is the group cached and wrapped in an
 * EthernetEventGroupTransformerResult.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

using EthernetEvent = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet.EthernetEvent;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    internal class RequiredEthernetEventGroupTransformer
    {
        private readonly ITransformationObject parent;
        private readonly IRequiredSomeipEventGroup ethernetEventGroup;
        private readonly ITransformerCache transformerCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredEthernetEventGroupTransformer"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="ethernetEventGroup">The ethernet event group.</param>
        /// <param name="transformerCache">The transformer cache.</param>
        public RequiredEthernetEventGroupTransformer(ITransformationObject parent, IRequiredSomeipEventGroup ethernetEventGroup, ITransformerCache transformerCache)
        {
            this.parent = parent;
            this.ethernetEventGroup = ethernetEventGroup;
            this.transformerCache = transformerCache;
        }

        /// <summary>
        /// Performs the transformation.
        /// </summary>
        /// <returns>The transformer result.</returns>
        public EthernetEventGroupTransformerResult DoTransform()
        {
            var ethernetEventGroupResult = new torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet.EthernetEventGroup(this.parent, ethernetEventGroup);
		    // A null Events collection is treated like an empty group: the group is still cached
		    // and returned, just without events.
		    if (ethernetEventGroup.Events != null)
		    {
		        foreach (var someipEvent in ethernetEventGroup.Events)
		        {
		            // The group being built, not this.parent, is passed as the parent, so each
		            // event hangs beneath the new group.
		            var ethernetEventTransformer = new EthernetEventTransformer(ethernetEventGroupResult, someipEvent, transformerCache);
                    var result = ethernetEventTransformer.DoTransform(); 
		            ethernetEventGroupResult.EthernetEvents.Add(result.EthernetEvent);
		        }		        
		    }

            // The cache call comes after the event loop, so the object placed in the cache already
            // holds all of its events.
            transformerCache.EventGroupInstanceReference.AddOrUpdateConfigurableObjectToCache(ethernetEventGroupResult);
            return new EthernetEventGroupTransformerResult(ethernetEventGroupResult);
        }       
    }
}
