/*
 * Groups the transformer's lookup caches, one per kind of transformed element, such as clusters,
 * PDU triggerings, instance references, frame gateways and time masters or slaves. Each property
 * is get-only and starts with its own TransformerCachedElement, so the caches last as long as this
 * object and are never swapped. Objects added under one category cannot be found through another.
 * Callers pick the category property, then add or look up configurable objects by id on it.
 */
using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache
{
    internal class TransformerCache : ITransformerCache
    {
        /// <summary>
        /// Created once at construction; every add and lookup for clusters goes through this same
        /// instance.
        /// </summary>
        public ITransformerCachedElement Cluster { get; } = new TransformerCachedElement();

        public ITransformerCachedElement CommunicationControllers { get; } = new TransformerCachedElement();

        public ITransformerCachedElement PduTriggerings { get; } = new TransformerCachedElement();

        public ITransformerCachedElement SignalToIPduMappings { get; } = new TransformerCachedElement();
        public ITransformerCachedElement ServiceInstanceReference { get; } = new TransformerCachedElement();
        public ITransformerCachedElement EventGroupInstanceReference { get; } = new TransformerCachedElement();
        public ITransformerCachedElement EventInstanceReference { get; } = new TransformerCachedElement();
        public ITransformerCachedElement MethodInstanceReference { get; } = new TransformerCachedElement();
        public ITransformerCachedElement VariableDataPrototypeInstanceReference { get; } = new TransformerCachedElement();

        public ITransformerCachedElement ApplicationDataTypeReference { get; } = new TransformerCachedElement();

        public ITransformerCachedElement ArgumentDataPrototypeInstanceReference { get; } = new TransformerCachedElement();

        public ITransformerCachedElement GlobalTimeDomains { get; } = new TransformerCachedElement();

        public ITransformerCachedElement FrameGateways { get; } = new TransformerCachedElement();

        public ITransformerCachedElement FrameGatewayFilters { get; } = new TransformerCachedElement();

        public ITransformerCachedElement TimeMasters { get; } = new TransformerCachedElement();

        public ITransformerCachedElement TimeSlaves { get; } = new TransformerCachedElement();
    }    
}
