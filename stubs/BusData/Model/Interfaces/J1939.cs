// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): J1939 transport protocol.
namespace torneTec.Common.BusData.Model.Interfaces;

public interface IJ1939TpConfig : IPackageableElement
{
    ICluster CommunicationCluster { get; }
}

public interface IJ1939TpConnection
{
    IJ1939TpConfig J1939TpConfig { get; }
    bool Broadcast { get; }
    IJ1939TpNode Transmitter { get; }
    IList<IJ1939TpNode> Receivers { get; }
}

/// <summary>A parameter group of a J1939 transport connection.</summary>
public interface IJ1939TpPg
{
    IJ1939TpConnection J1939TpConnection { get; }
    int Pgn { get; }
    bool Pgn_isSet { get; }
    int Priority { get; }
    bool Priority_isSet { get; }
    /// <summary>The PDU sent directly in a CAN frame when the group needs no transport.</summary>
    IIPDU DirectPdu { get; }
}

public interface IJ1939TpNode : INamedElement
{
    int TpAddress { get; }
    bool TpAddress_isSet { get; }
}
