// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): I-PDUs and their triggerings.
namespace torneTec.Common.BusData.Model.Interfaces;

public interface IIPDU : IPackageableElement
{
    EPDUEntityType PDUEntityType { get; }
    /// <summary>Length in bits.</summary>
    long PayloadLength { get; }
    bool PayloadLength_isSet { get; }
    IList<IIPDUTriggering> IPDUTriggerings { get; }
    IList<IIPDUInstance> IPDUInstances { get; }
    IList<IJ1939TpPg> J1939TpPgs { get; }
    int Offset { get; }
    bool Offset_isSet { get; }
    uint HeaderIdShortHeader { get; }
    bool HeaderIdShortHeader_isSet { get; }
    uint HeaderIdLongHeader { get; }
    bool HeaderIdLongHeader_isSet { get; }
}

public interface IStandardIPDU : IIPDU
{
    IList<ISignalInstance> SignalInstances { get; }
}

public interface IContainerIPDU : IStandardIPDU
{
    IList<IIPDUTriggering> ContainedPDUTriggerings { get; }
    EContainerIPDUHeaderType HeaderType { get; }
    bool HeaderType_isSet { get; }
}

public interface IMultiplexedIPDU : IStandardIPDU
{
    IMuxSwitch MuxSwitch { get; }
    IDynamicDataSegment DynamicDataSegment { get; }
    IStaticDataSegment StaticDataSegment { get; }
}

public interface IMuxSwitch : INamedElement
{
    long BitLength { get; }
    bool BitLength_isSet { get; }
    LayoutStruct Layout { get; }
    bool Layout_isSet { get; }
}

public interface IDynamicDataSegment
{
    IList<ISwitchedIPDUInstance> SwitchedIPDUInstances { get; }
}

public interface IStaticDataSegment
{
    IIPDUInstance StaticIPDUInstance { get; }
}

public interface ISwitchedIPDUInstance
{
    IIPDU IPDU { get; }
    long SwitchCode { get; }
    bool SwitchCode_isSet { get; }
}

public interface ISecuredIPDU : IStandardIPDU
{
    IIPDUTriggering Payload { get; }
    bool UseAsCryptographicIPdu { get; }
    bool UseAsCryptographicIPdu_isSet { get; }
    ESecuredPduHeader UseSecuredPduHeader { get; }
    bool UseSecuredPduHeader_isSet { get; }
}

public interface IIPDUTriggering : INamedElement
{
    IIPDU IPDU { get; }
    IList<IInPort> InPorts { get; }
    IList<IOutPort> OutPorts { get; }
    IList<IGlobalTimeDomain> GlobalTimeDomains { get; }
    IPduServiceProperties PduServiceProperties { get; }
}

public interface IGlobalTimeDomain : IPackageableElement
{
    int DomainId { get; }
    IIPDUTriggering GlobalTimeDomainPduTriggering { get; }
}
