// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): reads AUTOSAR 4 ARXML into the model.
using System.Globalization;
using System.Numerics;
using System.Xml.Linq;
using torneTec.Common.BusData.Model;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.Common.BusData.Importer;

/// <summary>
/// Reads the CAN, LIN and Ethernet part of AUTOSAR 4: packages with their admin data, systems, clusters and their physical
/// channels, frames and frame triggerings, I-PDUs and PDU triggerings, signals and signal groups with their codings,
/// ECU instances with controllers, connectors and ports, global time domains and (when asked) J1939 transport.
/// Every element's ID is its absolute short-name path; references are resolved by path across all documents read
/// together. I-PDU lengths are bytes in AUTOSAR 4 and become bits in the model; frame lengths stay bytes.
/// Ethernet: the socket addresses of a channel give their connectors the application endpoints with the provided and
/// consumed service instances; the static socket connections (and those of socket connection bundles) carry socket
/// connection PDU identifiers. Service events and methods are found through the routing groups of event groups and
/// service instances (see ServiceElements); global time masters and slaves belong to the connectors they name.
/// </summary>
internal sealed class ArxmlReader(DataModel model, EProtocol[] protocols, bool readJ1939)
{
    private readonly Dictionary<string, XElement> elementsByPath = [];
    private readonly Dictionary<XElement, string> paths = [];
    private readonly Dictionary<XElement, Element> objects = [];
    /// <summary>Mapped elements by the path of their source: the data element or operation of a system signal (group), the implementation type of an application type.</summary>
    private readonly Dictionary<string, XElement> mapped = [];
    private XNamespace ns = XNamespace.None;

    internal void Read(IList<XDocument> documents)
    {
        foreach (var document in documents)
        {
            ns = document.Root!.Name.Namespace;
            Index(document.Root, "");
        }
        foreach (var document in documents)
        {
            ns = document.Root!.Name.Namespace;
            foreach (var map in document.Descendants().Where(m => m.Name.LocalName is "SENDER-RECEIVER-TO-SIGNAL-MAPPING"
                         or "SENDER-RECEIVER-TO-SIGNAL-GROUP-MAPPING" or "CLIENT-SERVER-TO-SIGNAL-MAPPING" or "DATA-TYPE-MAP"))
            {
                var target = Target(map.Descendants().FirstOrDefault(t => t.Name.LocalName is "TARGET-DATA-PROTOTYPE-REF" or "TARGET-OPERATION-REF" or "IMPLEMENTATION-DATA-TYPE-REF"));
                foreach (var source in map.Elements().Where(r => r.Name.LocalName is "SYSTEM-SIGNAL-REF" or "SIGNAL-GROUP-REF" or "CALL-SIGNAL-REF" or "RETURN-SIGNAL-REF" or "APPLICATION-DATA-TYPE-REF"))
                    mapped[source.Value.Trim()] = target;
            }
        }
        foreach (var element in paths.Keys) Get(element);
        DistributePorts();
    }

    private void Index(XElement element, string path)
    {
        var shortName = element.Element(ns + "SHORT-NAME")?.Value.Trim();
        if (shortName != null)
        {
            path += "/" + shortName;
            paths[element] = path;
            elementsByPath[path] = element;
        }
        foreach (var child in element.Elements()) Index(child, path);
    }

    /// <summary>Returns the model object of an element, creating and filling it on first use.</summary>
    private Element Get(XElement element)
    {
        if (element == null) return null;
        if (objects.TryGetValue(element, out var known)) return known;
        var created = Create(element);
        objects[element] = created;
        if (created == null) return null;
        created.ID = paths[element];
        created.ShortName = Text(element, "SHORT-NAME");
        created.AdminData = ReadAdminData(element.Element(ns + "ADMIN-DATA"));
        created.ParentPackage = Get(element.Ancestors(ns + "AR-PACKAGE").FirstOrDefault()) as IPackage;
        Fill(created, element);
        return created;
    }

    private Element Create(XElement element) => element.Name.LocalName switch
    {
        "AR-PACKAGE" => new Package(),
        "SYSTEM" => new SystemElement(),
        "CAN-CLUSTER" when protocols.Contains(EProtocol.CAN) => new CanCluster { Protocol = EProtocol.CAN, Protocol_isSet = true },
        "LIN-CLUSTER" when protocols.Contains(EProtocol.LIN) => new Cluster { Protocol = EProtocol.LIN, Protocol_isSet = true },
        "ETHERNET-CLUSTER" when protocols.Contains(EProtocol.ETHERNET) => new Cluster { Protocol = EProtocol.ETHERNET, Protocol_isSet = true },
        "CAN-PHYSICAL-CHANNEL" or "LIN-PHYSICAL-CHANNEL" => new Channel(),
        "ETHERNET-PHYSICAL-CHANNEL" => new EthernetChannel(),
        "ECU-INSTANCE" => new Ecu(),
        "CAN-COMMUNICATION-CONTROLLER" or "LIN-MASTER" or "LIN-SLAVE" or "ETHERNET-COMMUNICATION-CONTROLLER" => new CommunicationController(),
        "CAN-COMMUNICATION-CONNECTOR" or "LIN-COMMUNICATION-CONNECTOR" => new EcuConnector(),
        "ETHERNET-COMMUNICATION-CONNECTOR" => new EthernetConnector(),
        "SOCKET-ADDRESS" => new SocketAddress(),
        "APPLICATION-ENDPOINT" => new ApplicationEndpoint(),
        "STATIC-SOCKET-CONNECTION" => new StaticSocketConnection(),
        "SO-CON-I-PDU-IDENTIFIER" => new SocketConnectionIpduIdentifier(),
        "PROVIDED-SERVICE-INSTANCE" => new ProvidedServiceInstance(),
        "CONSUMED-SERVICE-INSTANCE" => new ConsumedServiceInstance(),
        "EVENT-HANDLER" => new ProvidedEventGroup(),
        "CONSUMED-EVENT-GROUP" => new ConsumedEventGroup(),
        "SENDER-RECEIVER-INTERFACE" => new SomeipEvent(),
        "CLIENT-SERVER-INTERFACE" => new SomeipMethod(),
        "CLIENT-SERVER-OPERATION" => new Operation(),
        "VARIABLE-DATA-PROTOTYPE" or "ARGUMENT-DATA-PROTOTYPE" => new DataPrototype(),
        "APPLICATION-PRIMITIVE-DATA-TYPE" => new ApplicationPrimitiveDataType(),
        "APPLICATION-RECORD-DATA-TYPE" => new ApplicationRecordDataType(),
        "APPLICATION-ARRAY-DATA-TYPE" => new ApplicationArrayDataType(),
        "APPLICATION-RECORD-ELEMENT" => new ApplicationRecordElement(),
        "ELEMENT" when element.Parent?.Name.LocalName == "APPLICATION-ARRAY-DATA-TYPE" => new ApplicationArrayElement(),
        "IMPLEMENTATION-DATA-TYPE" => new ImplementationDataType(),
        "IMPLEMENTATION-DATA-TYPE-ELEMENT" => new ImplementationDataTypeElement(),
        "SW-BASE-TYPE" => new Element(),
        "DATA-TRANSFORMATION" => new DataTransformation(),
        "TRANSFORMATION-TECHNOLOGY" => new TransformationTechnology(),
        "GLOBAL-TIME-ETH-MASTER" => new GlobalTimeMaster(),
        "GLOBAL-TIME-ETH-SLAVE" => new GlobalTimeSlave(),
        "FRAME-PORT" or "I-PDU-PORT" or "I-SIGNAL-PORT" =>
            Text(element, "COMMUNICATION-DIRECTION") == "OUT" ? new OutPort() : new InPort(),
        "CAN-FRAME-TRIGGERING" => new CanFrameTriggering { BusProtocol = EProtocol.CAN },
        "LIN-FRAME-TRIGGERING" => new FrameTriggering { BusProtocol = EProtocol.LIN },
        "CAN-FRAME" or "LIN-UNCONDITIONAL-FRAME" => new Frame(),
        "PDU-TRIGGERING" => new PduTriggering(),
        "I-SIGNAL-I-PDU" => new Pdu(EPDUEntityType.IStandardIPDU),
        "CONTAINER-I-PDU" => new ContainerPdu(),
        "MULTIPLEXED-I-PDU" => new MultiplexedPdu(),
        "SECURED-I-PDU" => new SecuredPdu(),
        "GENERAL-PURPOSE-I-PDU" or "GENERAL-PURPOSE-PDU" => new Pdu(EPDUEntityType.IGeneralPurposeIPDU),
        "DCM-I-PDU" => new Pdu(EPDUEntityType.DCM),
        "NM-PDU" => new Pdu(EPDUEntityType.NMPDU),
        "N-PDU" => new Pdu(EPDUEntityType.NPDU),
        "J1939-DCM-I-PDU" => new Pdu(EPDUEntityType.J1939DString),
        "I-SIGNAL-TO-I-PDU-MAPPING" => new SignalInstance(),
        "I-SIGNAL" => new Signal(),
        "I-SIGNAL-GROUP" => new SignalGroup(),
        "COMPU-METHOD" => new CompuMethod(),
        "UNIT" => new Unit(),
        "GLOBAL-TIME-DOMAIN" => new GlobalTimeDomain(),
        "J1939-TP-CONFIG" when readJ1939 => new J1939TpConfig(),
        "J1939-TP-NODE" when readJ1939 => new J1939TpNode(),
        _ => null,
    };

    private void Fill(Element created, XElement e)
    {
        switch (created)
        {
            case Package package:
                model.Packages.Add(package);
                package.Packages = Children(e, "AR-PACKAGES").OfType<IPackage>().ToList();
                break;
            case SystemElement system:
                model.Systems.Add(system);
                (system.ContainerIPDUHeaderByteOrder, system.ContainerIPDUHeaderByteOrder_isSet) = ByteOrder(e, "CONTAINER-I-PDU-HEADER-BYTE-ORDER");
                break;
            case Cluster cluster:
                model.Clusters.Add(cluster);
                var conditional = e.Descendants().FirstOrDefault(x => x.Name.LocalName.EndsWith("-CLUSTER-CONDITIONAL")) ?? e;
                cluster.Channels = Children(conditional, "PHYSICAL-CHANNELS").OfType<IChannel>().ToList();
                cluster.ProtocolVersion = Text(conditional, "PROTOCOL-VERSION");
                (cluster.Speed, cluster.Speed_isSet) = Num<long>(conditional, "BAUDRATE");
                if (cluster is CanCluster canCluster)
                    (canCluster.CanFdBaudrate, canCluster.CanFdBaudrate_isSet) = Num<long>(conditional, "CAN-FD-BAUDRATE");
                break;
            case Channel channel:
                channel.EcuConnectors = Refs<IECUConnector>(e, "COMMUNICATION-CONNECTOR-REF");
                if (channel is EthernetChannel ethernet) ethernet.StaticSocketConnections = SocketConnections(e);
                break;
            case Ecu ecu:
                ecu.EcuConnectors = Children(e, "CONNECTORS").OfType<IECUConnector>().ToList();
                break;
            case EcuConnector connector:
                connector.ECU = Get(e.Ancestors(ns + "ECU-INSTANCE").FirstOrDefault()) as IECU;
                connector.CommunicationController = Ref<ICommunicationController>(e, "COMM-CONTROLLER-REF");
                // Signal ports are folded into the frame or PDU ports (see DistributePorts).
                var ports = e.Element(ns + "ECU-COMM-PORT-INSTANCES")?.Elements()
                    .Where(p => p.Name.LocalName != "I-SIGNAL-PORT").Select(Get).ToList() ?? [];
                connector.InPorts = ports.OfType<IInPort>().ToList();
                connector.OutPorts = ports.OfType<IOutPort>().ToList();
                break;
            case EcuPort port:
                port.ECUConnector = Get(e.Parent!.Parent) as IECUConnector;
                break;
            case FrameTriggering triggering:
                FillFrameTriggering(triggering, e);
                break;
            case Frame frame:
                frame.PayloadLength = Num<long>(e, "FRAME-LENGTH").Item1;
                foreach (var mapping in e.Descendants(ns + "PDU-TO-FRAME-MAPPING"))
                {
                    var instance = new PduInstance { Frame = frame, IPDU = Ref<IIPDU>(mapping, "PDU-REF") };
                    frame.IPDUInstances.Add(instance);
                    instance.IPDU?.IPDUInstances.Add(instance);
                }
                break;
            case PduTriggering triggering:
                triggering.IPDU = Ref<IIPDU>(e, "I-PDU-REF");
                triggering.IPDU?.IPDUTriggerings.Add(triggering);
                triggering.OwnPorts = Refs<EcuPort>(e, "I-PDU-PORT-REF");
                foreach (var signalTriggering in e.Descendants(ns + "I-SIGNAL-TRIGGERING-REF").Select(Target).Where(t => t != null))
                    triggering.SignalPorts.Add((Ref<IISignalBase>(signalTriggering, "I-SIGNAL-REF") ?? Ref<IISignalBase>(signalTriggering, "I-SIGNAL-GROUP-REF"),
                        Refs<EcuPort>(signalTriggering, "I-SIGNAL-PORT-REF")));
                break;
            case Pdu pdu:
                FillPdu(pdu, e);
                break;
            case SignalInstance instance:
                instance.Signal = Ref<IISignalBase>(e, "I-SIGNAL-REF") ?? Ref<IISignalBase>(e, "I-SIGNAL-GROUP-REF");
                instance.StandardIPDU = Get(e.Parent!.Parent) as IStandardIPDU;
                (instance.Signal as Signal)?.SignalInstances.Add(instance);
                var (start, startSet) = Num<int>(e, "START-POSITION");
                instance.Layout = Layout(start, startSet, ByteOrder(e, "PACKING-BYTE-ORDER"));
                instance.Layout_isSet = startSet;
                break;
            case Signal signal:
                (signal.BitLength, signal.BitLength_isSet) = Num<long>(e, "LENGTH");
                signal.IsArrayType = Text(e, "I-SIGNAL-TYPE") == "ARRAY";
                signal.Coding = ReadCoding(e);
                break;
            case SignalGroup group:
                group.ISignals = Refs<IISignal>(e, "I-SIGNAL-REF");
                break;
            case CompuMethod method:
                method.Category = Text(e, "CATEGORY");
                method.Unit = Ref<IUnit>(e, "UNIT-REF");
                AddScales(method, e.Element(ns + "COMPU-INTERNAL-TO-PHYS"), ECompuScaleType.Conversion);
                AddScales(method, e.Element(ns + "COMPU-PHYS-TO-INTERNAL"), ECompuScaleType.InverseConversion);
                break;
            case Unit unit:
                unit.DisplayName = Text(e, "DISPLAY-NAME");
                break;
            case GlobalTimeDomain domain:
                domain.DomainId = Num<int>(e, "DOMAIN-ID").Item1;
                domain.GlobalTimeDomainPduTriggering = Ref<IIPDUTriggering>(e, "GLOBAL-TIME-PDU-REF");
                domain.GlobalTimeDomainPduTriggering?.GlobalTimeDomains.Add(domain);
                break;
            case J1939TpConfig config:
                FillJ1939TpConfig(config, e);
                break;
            default:
                FillEthernet(created, e);
                break;
            case J1939TpNode node:
                (node.TpAddress, node.TpAddress_isSet) = Num<int>(Target(e.Element(ns + "TP-ADDRESS-REF")), "TP-ADDRESS");
                Ref<EcuConnector>(e, "CONNECTOR-REF")?.J1939TpNodes.Add(node);
                break;
        }
    }

    private void FillEthernet(Element created, XElement e)
    {
        switch (created)
        {
            case SocketAddress address:
                address.EthernetECUConnectors = Refs<IEthernetECUConnector>(e, "CONNECTOR-REF");
                if (Get(e.Element(ns + "APPLICATION-ENDPOINT")) is IApplicationEndpoint applicationEndpoint)
                    foreach (var connector in address.EthernetECUConnectors) connector.ApplicationEndpoints.Add(applicationEndpoint);
                break;
            case ApplicationEndpoint endpoint:
                endpoint.LocalServiceInstances = Children(e, "PROVIDED-SERVICE-INSTANCES").Concat(Children(e, "CONSUMED-SERVICE-INSTANCES")).OfType<IServiceInstance>().ToList();
                break;
            case StaticSocketConnection connection:
                connection.LocalAddress = Get(e.Ancestors(ns + "SOCKET-ADDRESS").First()) as ISocketAddress;
                connection.RemoteAddress = Refs<ISocketAddress>(e, "SOCKET-ADDRESS-REF").FirstOrDefault();
                connection.SocketConnectionIpduIdentifiers = Refs<ISocketConnectionIpduIdentifier>(e, "I-PDU-IDENTIFIER-REF");
                break;
            case SocketConnectionIpduIdentifier identifier:
                identifier.IPDUTriggering = Ref<IIPDUTriggering>(e, "PDU-TRIGGERING-REF");
                break;
            case ServiceInstance instance:
                instance.SomeipMethods = ServiceElements<ISomeipMethod>(e.Element(ns + "METHOD-ACTIVATION-ROUTING-GROUPS"));
                if (instance is ProvidedServiceInstance provided) provided.ProvidedEventGroups = Children(e, "EVENT-HANDLERS").OfType<IProvidedSomeipEventGroup>().ToList();
                if (instance is ConsumedServiceInstance consumed) consumed.RequiredEventGroups = Children(e, "CONSUMED-EVENT-GROUPS").OfType<IRequiredSomeipEventGroup>().ToList();
                break;
            case EventGroup group:
                group.Events = ServiceElements<ISomeipEvent>(e.Element(ns + "PDU-ACTIVATION-ROUTING-GROUPS"));
                break;
            case SomeipEvent someipEvent:
                someipEvent.ServiceEvent = Children(e, "DATA-ELEMENTS").OfType<IEvent>().FirstOrDefault();
                break;
            case SomeipMethod method:
                // One operation is a method; a field has a getter (no IN argument) and a setter.
                var operations = Children(e, "OPERATIONS").OfType<Operation>().ToList();
                if (operations.Count == 1) method.Method = operations[0];
                method.Getter = operations.Count > 1 ? operations.FirstOrDefault(o => o.Arguments.All(a => a.Direction == EArgumentDirection.Out)) : null;
                method.Setter = operations.Count > 1 ? operations.FirstOrDefault(o => o != method.Getter) : null;
                break;
            case Operation operation:
                operation.Arguments = Children(e, "ARGUMENTS").OfType<IArgument>().ToList();
                break;
            case DataPrototype prototype:
                prototype.Direction = Text(e, "DIRECTION") switch { "OUT" => EArgumentDirection.Out, "INOUT" => EArgumentDirection.InOut, _ => EArgumentDirection.In };
                prototype.ApplicationDataType = Ref<IApplicationDataType>(e, "TYPE-TREF");
                prototype.ImplementationDataType = Ref<IImplementationDataType>(e, "TYPE-TREF") ?? Get(mapped.GetValueOrDefault(Text(e, "TYPE-TREF") ?? "")) as IImplementationDataType;
                break;
            case ApplicationDataType type:
                type.Category = Text(e, "CATEGORY");
                if (type is ApplicationRecordDataType record) record.Elements = Children(e, "ELEMENTS").OfType<IApplicationRecordElement>().ToList();
                if (type is not ApplicationArrayDataType array) break;
                array.Element = Get(e.Element(ns + "ELEMENT")) as IApplicationArrayElement;
                array.DynamicArraySizeProfile = Text(e, "DYNAMIC-ARRAY-SIZE-PROFILE");
                break;
            case ApplicationCompositeElement element:
                element.Type = Ref<IApplicationDataType>(e, "TYPE-TREF");
                if (element is not ApplicationArrayElement arrayElement) break;
                var semantics = Text(e, "ARRAY-SIZE-SEMANTICS");
                (arrayElement.ArraySizeSemantics, arrayElement.ArraySizeSemantics_isSet) = (semantics == "VARIABLE-SIZE" ? EArraySizeSemantics.VariableSize : EArraySizeSemantics.FixedSize, semantics != null);
                (arrayElement.MaxNumberOfElements, arrayElement.MaxNumberOfElements_isSet) = Num<long>(e, "MAX-NUMBER-OF-ELEMENTS");
                break;
            case ImplementationType type:
                type.Category = Text(e, "CATEGORY");
                type.SubElements = Children(e, "SUB-ELEMENTS").OfType<IImplementationDataTypeElement>().ToList();
                var properties = e.Element(ns + "SW-DATA-DEF-PROPS");
                var referred = Refs<IImplementationDataType>(properties, "IMPLEMENTATION-DATA-TYPE-REF").FirstOrDefault();
                if (type is ImplementationDataType dataType)
                    (dataType.BaseType, dataType.ImplementationDataTypeRedefinition) = (Refs<INamedElement>(properties, "BASE-TYPE-REF").FirstOrDefault(), referred);
                if (type is ImplementationDataTypeElement typeElement)
                    (typeElement.ElementDataType, typeElement.ImplementationDataType) = (referred, Get(e.Ancestors(ns + "IMPLEMENTATION-DATA-TYPE").First()) as IImplementationDataType);
                break;
            case DataTransformation transformation:
                transformation.TransformerChain = Refs<ITransformationTechnology>(e, "TRANSFORMER-CHAIN-REF");
                break;
            case TransformationTechnology technology:
                technology.Protocol = Text(e, "PROTOCOL");
                break;
            case GlobalTimeMaster master:
                Ref<EthernetConnector>(e, "COMMUNICATION-CONNECTOR-REF")?.GlobalTimeMasters.Add(master);
                break;
            case GlobalTimeSlave slave:
                Ref<EthernetConnector>(e, "COMMUNICATION-CONNECTOR-REF")?.GlobalTimeSlaves.Add(slave);
                break;
        }
    }

    /// <summary>The static socket connections of an Ethernet channel's socket addresses and the socket connections of its bundles.</summary>
    private List<IStaticSocketConnection> SocketConnections(XElement channel) =>
        channel.Descendants(ns + "STATIC-SOCKET-CONNECTION").Select(Get).OfType<IStaticSocketConnection>().Concat(
            from bundle in channel.Descendants(ns + "SOCKET-CONNECTION-BUNDLE")
            from connection in bundle.Descendants(ns + "SOCKET-CONNECTION")
            select new StaticSocketConnection
            {
                LocalAddress = Ref<ISocketAddress>(bundle, "SERVER-PORT-REF"),
                RemoteAddress = Ref<ISocketAddress>(connection, "CLIENT-PORT-REF"),
                SocketConnectionIpduIdentifiers = connection.Descendants(ns + "SOCKET-CONNECTION-IPDU-IDENTIFIER")
                    .Select(i => (ISocketConnectionIpduIdentifier)new SocketConnectionIpduIdentifier { IPDUTriggering = Ref<IIPDUTriggering>(i, "PDU-TRIGGERING-REF") }).ToList(),
            }).ToList();

    /// <summary>
    /// The events or methods that routing groups switch on. A routing group names socket connection PDU identifiers;
    /// the signal of an identifier's PDU is mapped (through its system signal) to a data element of a sender-receiver
    /// interface, the event, or to an operation of a client-server interface, the method. The PDU triggering gets the
    /// service properties: the PDU and the data transformation of its signal.
    /// </summary>
    private List<T> ServiceElements<T>(XElement routingGroups) where T : class
    {
        var found = new List<T>();
        foreach (var identifier in Refs<SocketConnectionIpduIdentifier>(routingGroups, "I-PDU-IDENTIFIER-UDP-REF").Concat(Refs<SocketConnectionIpduIdentifier>(routingGroups, "I-PDU-IDENTIFIER-TCP-REF")))
        {
            if (identifier.IPDUTriggering is not PduTriggering { IPDU: not null } triggering) continue;
            var signals = elementsByPath[triggering.IPDU.ID].Descendants()
                .Where(r => r.Name.LocalName is "I-SIGNAL-REF" or "I-SIGNAL-GROUP-REF").Select(Target).Where(s => s != null).ToList();
            var target = signals.Select(s => mapped.GetValueOrDefault(s.Elements().FirstOrDefault(r => r.Name.LocalName.StartsWith("SYSTEM-SIGNAL"))?.Value.Trim() ?? ""))
                .FirstOrDefault(t => t != null);
            if (Get(target?.Ancestors().FirstOrDefault(a => a.Name.LocalName.EndsWith("-INTERFACE"))) is not T service) continue;
            triggering.PduServiceProperties ??= new PduServiceProperties
            {
                Pdu = triggering,
                DataTransformation = signals.Select(s => Refs<IDataTransformation>(s, "DATA-TRANSFORMATION-REF").FirstOrDefault()).FirstOrDefault(d => d != null),
            };
            if (service is SomeipEvent someipEvent) someipEvent.ServiceProperties = triggering.PduServiceProperties;
            if (!found.Contains(service)) found.Add(service);
        }
        return found;
    }

    private void FillFrameTriggering(FrameTriggering triggering, XElement e)
    {
        triggering.Channel = Get(e.Parent!.Parent) as IChannel;
        (triggering.Identifier, triggering.Identifier_isSet) = Num<long>(e, "IDENTIFIER");
        triggering.Frame = Ref<IFrame>(e, "FRAME-REF");
        triggering.Frame?.FrameTriggerings.Add(triggering);
        triggering.Ports.AddRange(Refs<EcuPort>(e, "FRAME-PORT-REF"));
        foreach (var port in triggering.Ports) port.FrameTriggerings.Add(triggering);
        triggering.IPDUTriggerings = Refs<IIPDUTriggering>(e, "PDU-TRIGGERING-REF");
        if (triggering is not CanFrameTriggering can) return;
        var addressing = Text(e, "CAN-ADDRESSING-MODE");
        (can.ExtendedAddressing, can.ExtendedAddressing_isSet) = (addressing == "EXTENDED", addressing != null);
        var tx = Text(e, "CAN-FRAME-TX-BEHAVIOR");
        (can.CanFrameTxBehavior, can.CanFrameTxBehavior_isSet) = (tx == "CAN-FD" ? ECanFrameTxBehavior.Canfd : ECanFrameTxBehavior.Can, tx != null);
        var rx = Text(e, "CAN-FRAME-RX-BEHAVIOR");
        can.CanFrameRxBehavior = rx switch { "CAN-FD" => ECanFrameRxBehavior.Canfd, "CAN-20" => ECanFrameRxBehavior.Can, _ => ECanFrameRxBehavior.Any };
        can.CanFrameRxBehavior_isSet = rx != null;
        var range = e.Element(ns + "RX-IDENTIFIER-RANGE");
        (can.LowerId, can.LowerId_isSet) = Num<int>(range, "LOWER-CAN-ID");
        (can.UpperId, can.UpperId_isSet) = Num<int>(range, "UPPER-CAN-ID");
        (can.RxMask, can.RxMask_isSet) = Num<uint>(e, "RX-MASK");
        (can.TxMask, can.TxMask_isSet) = Num<uint>(e, "TX-MASK");
    }

    private void FillPdu(Pdu pdu, XElement e)
    {
        var (length, lengthSet) = Num<long>(e, "LENGTH");
        (pdu.PayloadLength, pdu.PayloadLength_isSet) = (length * 8, lengthSet);
        var contained = e.Element(ns + "CONTAINED-I-PDU-PROPS");
        (pdu.Offset, pdu.Offset_isSet) = Num<int>(contained, "OFFSET");
        (pdu.HeaderIdShortHeader, pdu.HeaderIdShortHeader_isSet) = Num<uint>(contained, "HEADER-ID-SHORT-HEADER");
        (pdu.HeaderIdLongHeader, pdu.HeaderIdLongHeader_isSet) = Num<uint>(contained, "HEADER-ID-LONG-HEADER");
        pdu.SignalInstances = e.Descendants(ns + "I-SIGNAL-TO-I-PDU-MAPPING").Select(Get).OfType<ISignalInstance>().ToList();
        switch (pdu)
        {
            case ContainerPdu container:
                var header = Text(e, "HEADER-TYPE");
                container.HeaderType = header switch
                {
                    "LONG-HEADER" => EContainerIPDUHeaderType.ebContainerIPDUHeaderLong,
                    "SHORT-HEADER" => EContainerIPDUHeaderType.ebContainerIPDUHeaderShort,
                    _ => EContainerIPDUHeaderType.ebContainerIPDUHeaderNone,
                };
                container.HeaderType_isSet = header != null;
                container.ContainedPDUTriggerings = Refs<IIPDUTriggering>(e, "CONTAINED-PDU-TRIGGERING-REF");
                break;
            case MultiplexedPdu multiplexed:
                // AUTOSAR gives the selector field no name of its own.
                var selector = new MuxSwitch { ID = pdu.ID + "/SelectorField", ShortName = "SelectorField" };
                (selector.BitLength, selector.BitLength_isSet) = Num<long>(e, "SELECTOR-FIELD-LENGTH");
                var (start, startSet) = Num<int>(e, "SELECTOR-FIELD-START-POSITION");
                (selector.Layout, selector.Layout_isSet) = (Layout(start, startSet, ByteOrder(e, "SELECTOR-FIELD-BYTE-ORDER")), startSet);
                multiplexed.MuxSwitch = selector;
                foreach (var alternative in e.Descendants(ns + "DYNAMIC-PART-ALTERNATIVE"))
                {
                    var (code, codeSet) = Num<long>(alternative, "SELECTOR-FIELD-CODE");
                    multiplexed.SwitchedIPDUInstances.Add(new PduInstance { IPDU = Ref<IIPDU>(alternative, "I-PDU-REF"), SwitchCode = code, SwitchCode_isSet = codeSet });
                }
                var staticPart = e.Descendants(ns + "STATIC-PART").FirstOrDefault();
                if (staticPart != null) multiplexed.StaticIPDUInstance = new PduInstance { IPDU = Ref<IIPDU>(staticPart, "I-PDU-REF") };
                break;
            case SecuredPdu secured:
                secured.Payload = Ref<IIPDUTriggering>(e, "PAYLOAD-REF");
                var cryptographic = Text(e, "USE-AS-CRYPTOGRAPHIC-I-PDU");
                (secured.UseAsCryptographicIPdu, secured.UseAsCryptographicIPdu_isSet) = (cryptographic is "true" or "1", cryptographic != null);
                var securedHeader = Text(e, "USE-SECURED-PDU-HEADER");
                secured.UseSecuredPduHeader = securedHeader switch
                {
                    "NO-HEADER" => ESecuredPduHeader.ebSE_OFF,
                    "SECURED-PDU-HEADER-08-BIT" => ESecuredPduHeader.ebSE_SHORT,
                    _ => ESecuredPduHeader.ebSE_LONG,
                };
                secured.UseSecuredPduHeader_isSet = securedHeader != null;
                break;
        }
    }

    private void FillJ1939TpConfig(J1939TpConfig config, XElement e)
    {
        config.CommunicationCluster = Ref<ICluster>(e, "COMMUNICATION-CLUSTER-REF");
        foreach (var c in e.Descendants(ns + "J1939-TP-CONNECTION"))
        {
            var connection = new J1939TpConnection
            {
                J1939TpConfig = config,
                Broadcast = Text(c, "BROADCAST") is "true" or "1",
                Transmitter = Ref<IJ1939TpNode>(c, "TRANSMITTER-REF"),
                Receivers = Refs<IJ1939TpNode>(c, "RECEIVER-REF"),
            };
            foreach (var g in c.Descendants(ns + "J1939-TP-PG"))
            {
                var group = new J1939TpPg { J1939TpConnection = connection, DirectPdu = Ref<IIPDU>(g, "DIRECT-PDU-REF") };
                (group.Pgn, group.Pgn_isSet) = Num<int>(g, "PGN");
                foreach (var sdu in Refs<Pdu>(g, "SDU-REF"))
                {
                    sdu.J1939TpPgs.Add(group);
                    if (sdu.PDUEntityType == EPDUEntityType.IStandardIPDU) sdu.PDUEntityType = EPDUEntityType.J1939TP;
                }
            }
        }
    }

    private Coding ReadCoding(XElement signal)
    {
        var network = signal.Element(ns + "NETWORK-REPRESENTATION-PROPS");
        var physical = Target(signal.Element(ns + "SYSTEM-SIGNAL-REF"))?.Element(ns + "PHYSICAL-PROPS");
        var method = Refs<CompuMethod>(network, "COMPU-METHOD-REF").FirstOrDefault() ?? Refs<CompuMethod>(physical, "COMPU-METHOD-REF").FirstOrDefault();
        var coding = new Coding { Unit = method?.Unit ?? Refs<IUnit>(physical, "UNIT-REF").FirstOrDefault() };
        if (method != null) coding.CompuMethods.Add(method);
        var baseType = network?.Descendants(ns + "BASE-TYPE-REF").Select(Target).FirstOrDefault();
        if (baseType != null)
        {
            var type = DataType(Text(baseType, "BASE-TYPE-ENCODING"), Num<long>(baseType, "BASE-TYPE-SIZE").Item1);
            (coding.CodedType, coding.CodedType_isSet) = (new CodedTypeStruct { BaseDataType = type, BaseDataType_isSet = true }, true);
        }
        return coding;
    }

    private static EDataType DataType(string encoding, long size) => encoding switch
    {
        "2C" => size <= 8 ? EDataType.SINT8 : size <= 16 ? EDataType.SINT16 : size <= 32 ? EDataType.SINT32 : EDataType.SINT64,
        "IEEE754" => size <= 32 ? EDataType.Real : EDataType.ExtReal,
        "UTF-8" or "ISO-8859-1" or "WINDOWS-1252" => EDataType.A_ASCIISTRING,
        _ => size <= 8 ? EDataType.UINT8 : size <= 16 ? EDataType.UINT16 : size <= 32 ? EDataType.UINT32 : EDataType.UINT64,
    };

    private void AddScales(CompuMethod method, XElement conversion, ECompuScaleType type)
    {
        if (conversion == null) return;
        foreach (var scale in conversion.Descendants(ns + "COMPU-SCALE"))
        {
            var coefficients = scale.Element(ns + "COMPU-RATIONAL-COEFFS");
            var compuScale = new CompuScale
            {
                CompuScaleType = type,
                CompuConst_VT = scale.Element(ns + "COMPU-CONST")?.Element(ns + "VT")?.Value,
                CompuNumerators_V = Values(coefficients?.Element(ns + "COMPU-NUMERATOR")),
                CompuDenominators_V = Values(coefficients?.Element(ns + "COMPU-DENOMINATOR")),
            };
            (compuScale.LowerLimit, compuScale.LowerLimit_isSet) = Num<double>(scale, "LOWER-LIMIT");
            (compuScale.UpperLimit, compuScale.UpperLimit_isSet) = Num<double>(scale, "UPPER-LIMIT");
            method.CompuScales.Add(compuScale);
        }
    }

    /// <summary>
    /// Gives each PDU triggering and signal instance its ports, the way the converter looks for them: the frame ports
    /// of the frames that carry the PDU (or, where no frame carries it, its own I-PDU ports), kept to the connectors
    /// and directions of the I-PDU ports, and for signals of the I-signal ports, that the file names for them.
    /// </summary>
    private void DistributePorts()
    {
        var carriers = objects.Values.OfType<FrameTriggering>()
            .SelectMany(f => f.IPDUTriggerings.OfType<PduTriggering>().SelectMany(p => f.Ports.Select(port => (p, port))))
            .ToLookup(x => x.p, x => x.port);
        foreach (var triggering in objects.Values.OfType<PduTriggering>())
        {
            var carrierPorts = carriers.Contains(triggering) ? carriers[triggering] : triggering.OwnPorts;
            foreach (var port in Fold(carrierPorts, triggering.OwnPorts))
            {
                port.IPDUTriggerings.Add(triggering);
                triggering.Ports.Add(port);
            }
        }
        foreach (var instance in objects.Values.OfType<SignalInstance>())
        {
            if (instance.StandardIPDU == null) continue;
            foreach (var triggering in instance.StandardIPDU.IPDUTriggerings.OfType<PduTriggering>())
            {
                var named = triggering.SignalPorts.Where(s => s.Signal == instance.Signal).SelectMany(s => s.Ports);
                instance.Ports.AddRange(Fold(triggering.Ports, named).Except(instance.Ports).ToList());
            }
        }
    }

    /// <summary>The carrier ports on a connector and direction of the named ports, or all of them when none is named.</summary>
    private static List<EcuPort> Fold(IEnumerable<EcuPort> carrierPorts, IEnumerable<EcuPort> namedPorts) =>
        carrierPorts.Distinct().Where(c => !namedPorts.Any()
            || namedPorts.Any(n => n.ECUConnector == c.ECUConnector && n.GetType() == c.GetType())).ToList();

    private AdminData ReadAdminData(XElement adminData)
    {
        var result = new AdminData();
        foreach (var sdg in adminData?.Descendants(ns + "SDG") ?? [])
        {
            var group = new SpecialDataGroup { GID = (string)sdg.Attribute("GID") };
            foreach (var sd in sdg.Elements(ns + "SD"))
                group.SpecialDataElements.Add(new SpecialDataElement { GID = (string)sd.Attribute("GID"), Content = sd.Value });
            result.SpecialDataGroups.Add(group);
        }
        return result;
    }

    private (EEndianness, bool) ByteOrder(XElement e, string tag) => Text(e, tag) switch
    {
        "MOST-SIGNIFICANT-BYTE-LAST" => (EEndianness.Explicit, true),
        "MOST-SIGNIFICANT-BYTE-FIRST" => (EEndianness.Implicit, true),
        "OPAQUE" => (EEndianness.Opaque, true),
        _ => (EEndianness.ebEndiannessUnspecified, false),
    };

    /// <summary>AUTOSAR counts the start position from the least significant bit for little endian, from the most significant for big endian.</summary>
    private static LayoutStruct Layout(int start, bool startSet, (EEndianness Order, bool IsSet) byteOrder) => new()
    {
        StartBitPosition = start,
        StartBitPosition_isSet = startSet,
        Endianness = byteOrder.Order,
        Endianness_isSet = byteOrder.IsSet,
        IsStartBitLsb = byteOrder.Order == EEndianness.Explicit,
    };

    private string Text(XElement e, string tag) => e?.Element(ns + tag)?.Value.Trim();

    private XElement Target(XElement reference) =>
        reference != null && elementsByPath.TryGetValue(reference.Value.Trim(), out var target) ? target : null;

    private T Ref<T>(XElement e, string tag) where T : class => Get(Target(e?.Element(ns + tag))) as T;

    private List<T> Refs<T>(XElement e, string tag) =>
        e == null ? [] : e.Descendants(ns + tag).Select(r => Get(Target(r))).OfType<T>().ToList();

    private IEnumerable<Element> Children(XElement e, string container) =>
        e?.Element(ns + container)?.Elements().Select(Get) ?? [];

    private (T, bool) Num<T>(XElement e, string tag) where T : INumberBase<T> =>
        TryNumber(Text(e, tag), out var value) ? (T.CreateTruncating(value), true) : (T.Zero, false);

    private double[] Values(XElement e) =>
        e?.Elements(ns + "V").Select(v => TryNumber(v.Value.Trim(), out var value) ? value : 0).ToArray();

    private static bool TryNumber(string text, out double value)
    {
        value = 0;
        if (text == null) return false;
        if (!text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        value = Convert.ToUInt64(text[2..], 16);
        return true;
    }
}
