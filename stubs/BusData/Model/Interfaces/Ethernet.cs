// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the Ethernet part of the model.
// The importer reads it from AUTOSAR 4 (see ArxmlReader).
namespace torneTec.Common.BusData.Model.Interfaces;

public interface IEthernetChannel : IChannel
{
    IList<IStaticSocketConnection> StaticSocketConnections { get; }
}

public interface IEthernetECUConnector : IECUConnector
{
    IList<IApplicationEndpoint> ApplicationEndpoints { get; }
    IList<IGlobalTimeMaster> GlobalTimeMasters { get; }
    IList<IGlobalTimeSlave> GlobalTimeSlaves { get; }
}

public interface IGlobalTimeMaster : INamedElement { }

public interface IGlobalTimeSlave : INamedElement { }

public interface IStaticSocketConnection
{
    ISocketAddress LocalAddress { get; }
    ISocketAddress RemoteAddress { get; }
    IList<ISocketConnectionIpduIdentifier> SocketConnectionIpduIdentifiers { get; }
}

public interface ISocketAddress
{
    IList<IEthernetECUConnector> EthernetECUConnectors { get; }
}

public interface ISocketConnectionIpduIdentifier
{
    IIPDUTriggering IPDUTriggering { get; }
}

public interface IPduServiceProperties
{
    IIPDUTriggering Pdu { get; }
    IDataTransformation DataTransformation { get; }
}

public interface IDataTransformation
{
    IList<ITransformationTechnology> TransformerChain { get; }
}

public interface ITransformationTechnology
{
    string Protocol { get; }
}

public interface IApplicationEndpoint
{
    IList<IServiceInstance> LocalServiceInstances { get; }
}

public interface IServiceInstance : INamedElement { }

public interface IProvidedSomeipServiceInstance : IServiceInstance
{
    IList<IProvidedSomeipEventGroup> ProvidedEventGroups { get; }
    IList<ISomeipMethod> SomeipMethods { get; }
}

public interface IRequiredSomeipServiceInstance : IServiceInstance
{
    IList<IRequiredSomeipEventGroup> RequiredEventGroups { get; }
    IList<ISomeipMethod> SomeipMethods { get; }
}

public interface ISomeipEventGroup : INamedElement
{
    IList<ISomeipEvent> Events { get; }
}

public interface IProvidedSomeipEventGroup : ISomeipEventGroup { }

public interface IRequiredSomeipEventGroup : ISomeipEventGroup { }

public interface ISomeipEvent : INamedElement
{
    IPduServiceProperties ServiceProperties { get; }
    IEvent ServiceEvent { get; }
    IEvent Notifier { get; }
}

public interface IEvent : INamedElement
{
    IApplicationDataType ApplicationDataType { get; }
    IImplementationDataType ImplementationDataType { get; }
}

public interface ISomeipMethod : INamedElement
{
    IMethod Method { get; }
    IFieldSetter Setter { get; }
    IFieldGetter Getter { get; }
}

public interface IMethod : INamedElement
{
    IList<IArgument> Arguments { get; }
}

public interface IFieldSetter
{
    IList<IArgument> SetterArguments { get; }
}

public interface IFieldGetter
{
    IList<IArgument> GetterArguments { get; }
}

public interface IArgument : INamedElement
{
    EArgumentDirection Direction { get; }
    IApplicationDataType ApplicationDataType { get; }
    IImplementationDataType ImplementationDataType { get; }
}

public interface IApplicationDataType : INamedElement
{
    string Category { get; }
    bool Category_isSet { get; }
}

public interface IApplicationPrimitiveDataType : IApplicationDataType { }

public interface IApplicationRecordDataType : IApplicationDataType
{
    IList<IApplicationRecordElement> Elements { get; }
}

public interface IApplicationArrayDataType : IApplicationDataType
{
    IApplicationArrayElement Element { get; }
    string DynamicArraySizeProfile { get; }
    bool DynamicArraySizeProfile_isSet { get; }
}

public interface IApplicationCompositeElement : INamedElement
{
    IApplicationDataType Type { get; }
}

public interface IApplicationRecordElement : IApplicationCompositeElement { }

public interface IApplicationArrayElement : IApplicationCompositeElement
{
    EArraySizeSemantics ArraySizeSemantics { get; }
    bool ArraySizeSemantics_isSet { get; }
    long MaxNumberOfElements { get; }
    bool MaxNumberOfElements_isSet { get; }
}

public interface IImplementationDataType : INamedElement
{
    string Category { get; }
    bool Category_isSet { get; }
    INamedElement BaseType { get; }
    bool BaseType_isSet { get; }
    IImplementationDataType ImplementationDataTypeRedefinition { get; }
    IList<IImplementationDataTypeElement> SubElements { get; }
}

public interface IImplementationDataTypeElement : INamedElement
{
    string Category { get; }
    bool Category_isSet { get; }
    IImplementationDataType ElementDataType { get; }
    IImplementationDataType ImplementationDataType { get; }
    IList<IImplementationDataTypeElement> SubElements { get; }
}
