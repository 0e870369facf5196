// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): signals, their places and codings.
namespace torneTec.Common.BusData.Model.Interfaces;

/// <summary>The place of a signal or signal group in an I-PDU (an I-SIGNAL-TO-I-PDU-MAPPING).</summary>
public interface ISignalInstance : INamedElement
{
    IISignalBase Signal { get; }
    IStandardIPDU StandardIPDU { get; }
    LayoutStruct Layout { get; }
    bool Layout_isSet { get; }
    IList<IInPort> InPorts { get; }
    IList<IOutPort> OutPorts { get; }
}

public struct LayoutStruct
{
    public int StartBitPosition { get; set; }
    public bool StartBitPosition_isSet { get; set; }
    public EEndianness Endianness { get; set; }
    public bool Endianness_isSet { get; set; }
    public bool IsStartBitLsb { get; set; }
}

public interface IISignalBase : IPackageableElement { }

public interface IISignal : IISignalBase
{
    long BitLength { get; }
    bool BitLength_isSet { get; }
    bool IsArrayType { get; }
    ICoding Coding { get; }
    IList<ISignalInstance> SignalInstances { get; }
}

public interface IISignalGroup : IISignalBase
{
    IList<IISignal> ISignals { get; }
}

public interface ICoding
{
    IUnit Unit { get; }
    CodedTypeStruct CodedType { get; }
    bool CodedType_isSet { get; }
    IList<ICompuMethod> CompuMethods { get; }
}

public struct CodedTypeStruct
{
    public EDataType BaseDataType { get; set; }
    public bool BaseDataType_isSet { get; set; }
}

public interface IUnit : INamedElement
{
    string DisplayName { get; }
}

public interface ICompuMethod : INamedElement
{
    string Category { get; }
    bool Category_isSet { get; }
    IList<ICompuScale> CompuScales { get; }
}

public interface ICompuScale
{
    ECompuScaleType CompuScaleType { get; }
    bool CompuScaleType_isSet { get; }
    double LowerLimit { get; }
    bool LowerLimit_isSet { get; }
    double UpperLimit { get; }
    bool UpperLimit_isSet { get; }
    double[] CompuNumerators_V { get; }
    double[] CompuDenominators_V { get; }
    string CompuConst_VT { get; }
}
