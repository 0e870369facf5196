// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): clusters, channels, ECUs and ports.
namespace torneTec.Common.BusData.Model.Interfaces;

public interface ICluster : IPackageableElement
{
    IList<IChannel> Channels { get; }
    EProtocol Protocol { get; }
    bool Protocol_isSet { get; }
    string ProtocolVersion { get; }
    bool ProtocolVersion_isSet { get; }
    long Speed { get; }
    bool Speed_isSet { get; }
    long MaxFrameLength { get; }
    bool MaxFrameLength_isSet { get; }
    bool IsHighLowBitOrder { get; }
    bool IsHighLowBitOrder_isSet { get; }
    EBitCountingPolicy BitCountingPolicy { get; }
    bool BitCountingPolicy_isSet { get; }
}

public interface ICANCluster : ICluster
{
    long CanFdBaudrate { get; }
    bool CanFdBaudrate_isSet { get; }
}

public interface IChannel : INamedElement
{
    IList<IECUConnector> EcuConnectors { get; }
}

public interface IECU : IPackageableElement
{
    IList<IECUConnector> EcuConnectors { get; }
}

public interface ICommunicationController : INamedElement { }

public interface IECUConnector : INamedElement
{
    IECU ECU { get; }
    ICommunicationController CommunicationController { get; }
    IList<IInPort> InPorts { get; }
    IList<IOutPort> OutPorts { get; }
    IList<IJ1939TpNode> J1939TpNodes { get; }
}

/// <summary>
/// A port of an ECU connector. A frame port carries its frame triggerings and the PDU triggerings and signals of
/// their frames; a PDU port stands alone only where no frame carries its PDU (J1939 transport, Ethernet).
/// </summary>
public interface IECUPort : INamedElement
{
    IECUConnector ECUConnector { get; }
    IList<IFrameTriggering> FrameTriggerings { get; }
    IList<IIPDUTriggering> IPDUTriggerings { get; }
}

public interface IInPort : IECUPort { }

public interface IOutPort : IECUPort { }
