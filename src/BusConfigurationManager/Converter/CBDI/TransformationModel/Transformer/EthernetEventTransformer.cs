/*
 * Converts one SOME/IP event into an EthernetEvent whose child elements depend on the
 * serialization type reported by ConverterHelper. For someip, the application and implementation
 * data types come from the notifier when one is present, otherwise from the service event, and an
 * EthernetDataTypeTransformer builds a single root element that holds the type tree. For someipTp,
 * the signal instances of the event's PDU go through an EthernetSignalInstanceTransformer, and its
 * elements are added directly. Any other serialization type leaves the event without children. In
 * every case the event is registered under the cache's EventInstanceReference before it is
 * returned.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Importer.Infrastructure.BusConfigurations;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class EthernetEventTransformer
{
    private readonly ITransformationObject parent;
    private readonly ISomeipEvent ethernetEvent;
    private readonly ITransformerCache transformerCache;

    
    public EthernetEventTransformer(ITransformationObject parent, ISomeipEvent ethernetEvent, ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.ethernetEvent = ethernetEvent;
        this.transformerCache = transformerCache;
    }

    public EthernetEventTransformerResult DoTransform()
    {
        var ethernetTransformedEvent = new EthernetEvent(parent, ethernetEvent);

        var type = ConverterHelper.GetEventSerializationType(ethernetEvent);

        switch (type)
        {
            case EthernetSerializationType.someip:
                var notifierDataType = GetApplicationDataTypeFromEthernetEvent();
                var implementationDataType = GetImplementationDataTypeFromEthernetEvent();
                
                // No root element is added when no application type is found; the implementation
                // type may still be null, in which case elements are built from the application
                // side alone.
                if (notifierDataType is not null)
                {
                    var applicationDataTypeTransformer = new EthernetDataTypeTransformer(ethernetTransformedEvent,
                        notifierDataType,
                        implementationDataType,
                        transformerCache);

                    // The transformer is passed as its own argument, so its own DoTransform
                    // produces the root's children.
                    var rootParameter = applicationDataTypeTransformer.CreateEthernetRootParameter(ethernetEvent, ethernetTransformedEvent, applicationDataTypeTransformer, notifierDataType);
                    ethernetTransformedEvent.EthernetDataTypeElements.Add(rootParameter);
                }

                break;
                

            case EthernetSerializationType.someipTp: // the signals of the event shall be extracted (workaround)
                // A missing service property, PDU or IPDU makes the argument null, which yields an
                // empty sequence rather than an error.
                var eventPduSignalInstances =
                    GetEventPduSignalInstances(ethernetEvent.ServiceProperties?.Pdu?.IPDU);

                var ethernetSignalInstanceTransformer = new EthernetSignalInstanceTransformer(ethernetTransformedEvent,
                    eventPduSignalInstances,
                    transformerCache);
                
                var result = ethernetSignalInstanceTransformer.DoTransform();
                ethernetTransformedEvent.EthernetDataTypeElements.AddRange(result.EthernetDataTypeElements);
                break;
        }

        transformerCache.EventInstanceReference.AddOrUpdateConfigurableObjectToCache(ethernetTransformedEvent);
        return new EthernetEventTransformerResult(ethernetTransformedEvent);
    }

    /// <summary>
    /// Only a standard IPDU supplies signal instances; null or any other IPDU kind gives an empty
    /// sequence.
    /// </summary>
    private static IEnumerable<ISignalInstance> GetEventPduSignalInstances(IIPDU? iPdu)
    {
        return iPdu is IStandardIPDU standardIPDU
            ? standardIPDU.SignalInstances
            : Enumerable.Empty<ISignalInstance>();
    }

    /// <summary>
    /// The notifier takes precedence even when its ApplicationDataType is null; in that case there
    /// is no fallback to the service event and the result is null.
    /// </summary>
    private IApplicationDataType? GetApplicationDataTypeFromEthernetEvent() =>
        ethernetEvent.Notifier is not null
            ? ethernetEvent.Notifier.ApplicationDataType
            : ethernetEvent.ServiceEvent is not null
                ? ethernetEvent.ServiceEvent.ApplicationDataType
                : null;

    /// <summary>
    /// Uses the same precedence as the application type lookup, so both types always come from the
    /// same source.
    /// </summary>
    private IImplementationDataType? GetImplementationDataTypeFromEthernetEvent() =>
        ethernetEvent.Notifier is not null
            ? ethernetEvent.Notifier.ImplementationDataType
            : ethernetEvent.ServiceEvent is not null
                ? ethernetEvent.ServiceEvent.ImplementationDataType
                : null;
}
