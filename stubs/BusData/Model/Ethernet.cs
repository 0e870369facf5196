// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the Ethernet classes of the model that
// the importer fills: socket connections, SOME/IP service instances with their events and methods, data types, time sync.
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.Common.BusData.Model;

public class EthernetChannel : Channel, IEthernetChannel
{
    public IList<IStaticSocketConnection> StaticSocketConnections { get; set; } = [];
}

public class EthernetConnector : EcuConnector, IEthernetECUConnector
{
    public IList<IApplicationEndpoint> ApplicationEndpoints { get; } = [];
    public IList<IGlobalTimeMaster> GlobalTimeMasters { get; } = [];
    public IList<IGlobalTimeSlave> GlobalTimeSlaves { get; } = [];
}

public class GlobalTimeMaster : Element, IGlobalTimeMaster { }

public class GlobalTimeSlave : Element, IGlobalTimeSlave { }

public class SocketAddress : Element, ISocketAddress
{
    public IList<IEthernetECUConnector> EthernetECUConnectors { get; set; } = [];
}

/// <summary>A static socket connection, or a socket connection of a bundle (local: the server port).</summary>
public class StaticSocketConnection : Element, IStaticSocketConnection
{
    public ISocketAddress LocalAddress { get; set; }
    public ISocketAddress RemoteAddress { get; set; }
    public IList<ISocketConnectionIpduIdentifier> SocketConnectionIpduIdentifiers { get; set; } = [];
}

public class SocketConnectionIpduIdentifier : Element, ISocketConnectionIpduIdentifier
{
    public IIPDUTriggering IPDUTriggering { get; set; }
}

/// <summary>What a PDU triggering that carries a service event or method gives the service: the PDU and its serialization.</summary>
public class PduServiceProperties : IPduServiceProperties
{
    public IIPDUTriggering Pdu { get; set; }
    public IDataTransformation DataTransformation { get; set; }
}

public class DataTransformation : Element, IDataTransformation
{
    public IList<ITransformationTechnology> TransformerChain { get; set; } = [];
}

public class TransformationTechnology : Element, ITransformationTechnology
{
    public string Protocol { get; set; }
}

public class ApplicationEndpoint : Element, IApplicationEndpoint
{
    public IList<IServiceInstance> LocalServiceInstances { get; set; } = [];
}

public abstract class ServiceInstance : Element, IServiceInstance
{
    public IList<ISomeipMethod> SomeipMethods { get; set; } = [];
}

public class ProvidedServiceInstance : ServiceInstance, IProvidedSomeipServiceInstance
{
    public IList<IProvidedSomeipEventGroup> ProvidedEventGroups { get; set; } = [];
}

public class ConsumedServiceInstance : ServiceInstance, IRequiredSomeipServiceInstance
{
    public IList<IRequiredSomeipEventGroup> RequiredEventGroups { get; set; } = [];
}

public abstract class EventGroup : Element, ISomeipEventGroup
{
    public IList<ISomeipEvent> Events { get; set; } = [];
}

/// <summary>An event group as its provider handles it (EVENT-HANDLER).</summary>
public class ProvidedEventGroup : EventGroup, IProvidedSomeipEventGroup { }

public class ConsumedEventGroup : EventGroup, IRequiredSomeipEventGroup { }

/// <summary>An event: a sender-receiver interface whose data element is mapped to the signal of a service PDU.</summary>
public class SomeipEvent : Element, ISomeipEvent
{
    public IPduServiceProperties ServiceProperties { get; set; }
    public IEvent ServiceEvent { get; set; }
    /// <summary>AUTOSAR 4 classic gives a field's notifier no element of its own: it is an event like any other.</summary>
    public IEvent Notifier { get; }
}

/// <summary>A method: a client-server interface whose operation is mapped to the call or return signal of a service PDU.</summary>
public class SomeipMethod : Element, ISomeipMethod
{
    public IMethod Method { get; set; }
    public IFieldSetter Setter { get; set; }
    public IFieldGetter Getter { get; set; }
}

/// <summary>A client-server operation: a method, or the setter or getter of a field.</summary>
public class Operation : Element, IMethod, IFieldSetter, IFieldGetter
{
    public IList<IArgument> Arguments { get; set; } = [];
    public IList<IArgument> SetterArguments => Arguments;
    public IList<IArgument> GetterArguments => Arguments;
}

/// <summary>A data element of a sender-receiver interface or an argument of an operation, with its types.</summary>
public class DataPrototype : Element, IEvent, IArgument
{
    public EArgumentDirection Direction { get; set; }
    public IApplicationDataType ApplicationDataType { get; set; }
    public IImplementationDataType ImplementationDataType { get; set; }
}

public class ApplicationDataType : Element, IApplicationDataType
{
    public string Category { get; set; }
    public bool Category_isSet => Category != null;
}

public class ApplicationPrimitiveDataType : ApplicationDataType, IApplicationPrimitiveDataType { }

public class ApplicationRecordDataType : ApplicationDataType, IApplicationRecordDataType
{
    public IList<IApplicationRecordElement> Elements { get; set; } = [];
}

public class ApplicationArrayDataType : ApplicationDataType, IApplicationArrayDataType
{
    public IApplicationArrayElement Element { get; set; }
    public string DynamicArraySizeProfile { get; set; }
    public bool DynamicArraySizeProfile_isSet => DynamicArraySizeProfile != null;
}

public class ApplicationCompositeElement : Element, IApplicationCompositeElement
{
    public IApplicationDataType Type { get; set; }
}

public class ApplicationRecordElement : ApplicationCompositeElement, IApplicationRecordElement { }

public class ApplicationArrayElement : ApplicationCompositeElement, IApplicationArrayElement
{
    public EArraySizeSemantics ArraySizeSemantics { get; set; }
    public bool ArraySizeSemantics_isSet { get; set; }
    public long MaxNumberOfElements { get; set; }
    public bool MaxNumberOfElements_isSet { get; set; }
}

/// <summary>An implementation data type or one of its elements: the category and the sub-elements.</summary>
public abstract class ImplementationType : Element
{
    public string Category { get; set; }
    public bool Category_isSet => Category != null;
    public IList<IImplementationDataTypeElement> SubElements { get; set; } = [];
}

public class ImplementationDataType : ImplementationType, IImplementationDataType
{
    public INamedElement BaseType { get; set; }
    public bool BaseType_isSet => BaseType != null;
    public IImplementationDataType ImplementationDataTypeRedefinition { get; set; }
}

public class ImplementationDataTypeElement : ImplementationType, IImplementationDataTypeElement
{
    /// <summary>The type the element refers to.</summary>
    public IImplementationDataType ElementDataType { get; set; }
    /// <summary>The type the element belongs to.</summary>
    public IImplementationDataType ImplementationDataType { get; set; }
}
