// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): frames and frame triggerings.
namespace torneTec.Common.BusData.Model.Interfaces;

public interface IFrame : IPackageableElement
{
    /// <summary>Length in bytes.</summary>
    long PayloadLength { get; }
    IList<IIPDUInstance> IPDUInstances { get; }
    IList<IFrameTriggering> FrameTriggerings { get; }
}

/// <summary>The place of a PDU in a frame (or in a multiplexed PDU, where Frame is null).</summary>
public interface IIPDUInstance
{
    IIPDU IPDU { get; }
    IFrame Frame { get; }
}

public interface IFrameTriggering : INamedElement
{
    EProtocol BusProtocol { get; }
    long Identifier { get; set; }
    bool Identifier_isSet { get; }
    IFrame Frame { get; set; }
    IChannel Channel { get; }
    IList<IIPDUTriggering> IPDUTriggerings { get; }
    IList<IInPort> InPorts { get; }
    IList<IOutPort> OutPorts { get; }
    IList<IPncMapping> PncMappings { get; }
}

public interface ICANFrameTriggering : IFrameTriggering
{
    bool ExtendedAddressing { get; }
    bool ExtendedAddressing_isSet { get; }
    ECanFrameTxBehavior CanFrameBehavior { get; }
    ECanFrameRxBehavior CanFrameRxBehavior { get; }
    bool CanFrameRxBehavior_isSet { get; }
    ECanFrameTxBehavior CanFrameTxBehavior { get; }
    bool CanFrameTxBehavior_isSet { get; }
    bool TxBitRateSwitch { get; }
    uint RxMask { get; }
    bool RxMask_isSet { get; }
    uint TxMask { get; }
    bool TxMask_isSet { get; }
    int LowerId { get; }
    bool LowerId_isSet { get; }
    int UpperId { get; }
    bool UpperId_isSet { get; }
}
