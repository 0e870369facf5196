// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): frames, PDUs, signals, codings and
// J1939 classes of the model that the importer fills.
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.Common.BusData.Model;

public class Frame : Element, IFrame
{
    public long PayloadLength { get; set; }
    public IList<IIPDUInstance> IPDUInstances { get; } = [];
    public IList<IFrameTriggering> FrameTriggerings { get; } = [];
}

public class PduInstance : IIPDUInstance, ISwitchedIPDUInstance
{
    public IIPDU IPDU { get; set; }
    public IFrame Frame { get; set; }
    public long SwitchCode { get; set; }
    public bool SwitchCode_isSet { get; set; }
}

public class FrameTriggering : PortedElement, IFrameTriggering
{
    public EProtocol BusProtocol { get; set; }
    public long Identifier { get; set; }
    public bool Identifier_isSet { get; set; }
    public IFrame Frame { get; set; }
    public IChannel Channel { get; set; }
    public IList<IIPDUTriggering> IPDUTriggerings { get; set; } = [];
    public IList<IPncMapping> PncMappings { get; } = [];
}

public class CanFrameTriggering : FrameTriggering, ICANFrameTriggering
{
    public bool ExtendedAddressing { get; set; }
    public bool ExtendedAddressing_isSet { get; set; }
    public ECanFrameTxBehavior CanFrameBehavior => CanFrameTxBehavior;
    public ECanFrameRxBehavior CanFrameRxBehavior { get; set; }
    public bool CanFrameRxBehavior_isSet { get; set; }
    public ECanFrameTxBehavior CanFrameTxBehavior { get; set; }
    public bool CanFrameTxBehavior_isSet { get; set; }
    public bool TxBitRateSwitch { get; set; }
    public uint RxMask { get; set; }
    public bool RxMask_isSet { get; set; }
    public uint TxMask { get; set; }
    public bool TxMask_isSet { get; set; }
    public int LowerId { get; set; }
    public bool LowerId_isSet { get; set; }
    public int UpperId { get; set; }
    public bool UpperId_isSet { get; set; }
}

public class PduTriggering : PortedElement, IIPDUTriggering
{
    public IIPDU IPDU { get; set; }
    public IList<IGlobalTimeDomain> GlobalTimeDomains { get; } = [];
    public IPduServiceProperties PduServiceProperties { get; set; }
    /// <summary>The I-PDU ports the file names for this triggering.</summary>
    public List<EcuPort> OwnPorts { get; set; } = [];
    /// <summary>The signal triggerings of this triggering: the signal and the I-signal ports the file names.</summary>
    public List<(IISignalBase Signal, List<EcuPort> Ports)> SignalPorts { get; } = [];
}

/// <summary>An I-PDU with signals; the base of the other kinds.</summary>
public class Pdu(EPDUEntityType entityType) : Element, IStandardIPDU
{
    public EPDUEntityType PDUEntityType { get; set; } = entityType;
    public long PayloadLength { get; set; }
    public bool PayloadLength_isSet { get; set; }
    public IList<IIPDUTriggering> IPDUTriggerings { get; } = [];
    public IList<IIPDUInstance> IPDUInstances { get; } = [];
    public IList<IJ1939TpPg> J1939TpPgs { get; } = [];
    public int Offset { get; set; }
    public bool Offset_isSet { get; set; }
    public uint HeaderIdShortHeader { get; set; }
    public bool HeaderIdShortHeader_isSet { get; set; }
    public uint HeaderIdLongHeader { get; set; }
    public bool HeaderIdLongHeader_isSet { get; set; }
    public IList<ISignalInstance> SignalInstances { get; set; } = [];
}

public class ContainerPdu() : Pdu(EPDUEntityType.IContainerIPDU), IContainerIPDU
{
    public IList<IIPDUTriggering> ContainedPDUTriggerings { get; set; } = [];
    public EContainerIPDUHeaderType HeaderType { get; set; }
    public bool HeaderType_isSet { get; set; }
}

/// <summary>A multiplexed I-PDU; it serves as its own static and dynamic segment.</summary>
public class MultiplexedPdu() : Pdu(EPDUEntityType.IMultiplexedIPDU), IMultiplexedIPDU, IDynamicDataSegment, IStaticDataSegment
{
    public IMuxSwitch MuxSwitch { get; set; }
    public IDynamicDataSegment DynamicDataSegment => this;
    public IStaticDataSegment StaticDataSegment => this;
    public IList<ISwitchedIPDUInstance> SwitchedIPDUInstances { get; } = [];
    public IIPDUInstance StaticIPDUInstance { get; set; }
}

public class MuxSwitch : Element, IMuxSwitch
{
    public long BitLength { get; set; }
    public bool BitLength_isSet { get; set; }
    public LayoutStruct Layout { get; set; }
    public bool Layout_isSet { get; set; }
}

public class SecuredPdu() : Pdu(EPDUEntityType.ISecuredIPDU), ISecuredIPDU
{
    public IIPDUTriggering Payload { get; set; }
    public bool UseAsCryptographicIPdu { get; set; }
    public bool UseAsCryptographicIPdu_isSet { get; set; }
    public ESecuredPduHeader UseSecuredPduHeader { get; set; }
    public bool UseSecuredPduHeader_isSet { get; set; }
}

public class GlobalTimeDomain : Element, IGlobalTimeDomain
{
    public int DomainId { get; set; }
    public IIPDUTriggering GlobalTimeDomainPduTriggering { get; set; }
}

public class SignalInstance : PortedElement, ISignalInstance
{
    public IISignalBase Signal { get; set; }
    public IStandardIPDU StandardIPDU { get; set; }
    public LayoutStruct Layout { get; set; }
    public bool Layout_isSet { get; set; }
}

public class Signal : Element, IISignal
{
    public long BitLength { get; set; }
    public bool BitLength_isSet { get; set; }
    public bool IsArrayType { get; set; }
    public ICoding Coding { get; set; }
    public IList<ISignalInstance> SignalInstances { get; } = [];
}

public class SignalGroup : Element, IISignalGroup
{
    public IList<IISignal> ISignals { get; set; } = [];
}

public class Coding : ICoding
{
    public IUnit Unit { get; set; }
    public CodedTypeStruct CodedType { get; set; }
    public bool CodedType_isSet { get; set; }
    public IList<ICompuMethod> CompuMethods { get; set; } = [];
}

public class Unit : Element, IUnit
{
    public string DisplayName { get; set; }
}

public class CompuMethod : Element, ICompuMethod
{
    public string Category { get; set; }
    public bool Category_isSet => Category != null;
    public IUnit Unit { get; set; }
    public IList<ICompuScale> CompuScales { get; } = [];
}

public class CompuScale : ICompuScale
{
    public ECompuScaleType CompuScaleType { get; set; }
    public bool CompuScaleType_isSet => true;
    public double LowerLimit { get; set; }
    public bool LowerLimit_isSet { get; set; }
    public double UpperLimit { get; set; }
    public bool UpperLimit_isSet { get; set; }
    public double[] CompuNumerators_V { get; set; }
    public double[] CompuDenominators_V { get; set; }
    public string CompuConst_VT { get; set; }
}

public class J1939TpConfig : Element, IJ1939TpConfig
{
    public ICluster CommunicationCluster { get; set; }
}

public class J1939TpConnection : IJ1939TpConnection
{
    public IJ1939TpConfig J1939TpConfig { get; set; }
    public bool Broadcast { get; set; }
    public IJ1939TpNode Transmitter { get; set; }
    public IList<IJ1939TpNode> Receivers { get; set; } = [];
}

public class J1939TpPg : IJ1939TpPg
{
    public IJ1939TpConnection J1939TpConnection { get; set; }
    public int Pgn { get; set; }
    public bool Pgn_isSet { get; set; }
    public int Priority { get; set; }
    public bool Priority_isSet { get; set; }
    public IIPDU DirectPdu { get; set; }
}

public class J1939TpNode : Element, IJ1939TpNode
{
    public int TpAddress { get; set; }
    public bool TpAddress_isSet { get; set; }
}
