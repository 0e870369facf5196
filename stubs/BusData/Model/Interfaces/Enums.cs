// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the enums of its model.
// Several enums carry two spellings of one value because the callers use both.
namespace torneTec.Common.BusData.Model.Interfaces;

public enum EProtocol
{
    CAN, FLEXRAY, LIN, ETHERNET,
    ebApplicationCAN = CAN, ebApplicationFlexRay = FLEXRAY, ebApplicationLIN = LIN, ebApplicationEthernet = ETHERNET
}

public enum EBitCountingPolicy { UNKNOWN, MONOTONE, SAWTOOTH }

/// <summary>
/// Byte order. Signal layouts use Explicit (little endian, MOST-SIGNIFICANT-BYTE-LAST), Implicit (big endian,
/// MOST-SIGNIFICANT-BYTE-FIRST) and Opaque; header byte orders use the eb* names of the same values.
/// </summary>
public enum EEndianness
{
    ebLittleEndian, ebBigEndian, ebEndianessDontCare, ebEndiannessUnspecified, MotorolaLsb,
    Explicit = ebLittleEndian, Implicit = ebBigEndian, Opaque = ebEndianessDontCare, big_endian = ebBigEndian
}

public enum EPDUEntityType
{
    IStandardIPDU, IContainerIPDU, IMultiplexedIPDU, ISecuredIPDU, IGeneralPurposeIPDU, IGeneralPurposeISignalIPDU,
    Container, DCM, NMPDU, NPDU, J1939TP, J1939DString, SocketConnectionIPDUIdentifier
}

public enum EContainerIPDUHeaderType { ebContainerIPDUHeaderNone, ebContainerIPDUHeaderShort, ebContainerIPDUHeaderLong }

public enum ESecuredPduHeader { ebSE_OFF, ebSE_SHORT, ebSE_LONG, ebSE_PREVIOUS }

public enum ECanFrameTxBehavior { Can, Canfd }

public enum ECanFrameRxBehavior { Any, Can, Canfd }

public enum EDataType
{
    UNKNOWN, UINT8, UINT16, UINT32, UINT64, SINT8, SINT16, SINT32, SINT64, A_ASCIISTRING, A_ASCIISTRING_V,
    Binary, Ascii, Ascii16, Unicode2, BitArray16, BitArray32, BitArray64, Real, ExtReal, SignedFixed, UnsignedFixed
}

public enum ECompuMethodCategory
{
    Undefined, Identical, Linear, SclLinear, TextTable, TextTableMapping, ScaleLinearAndText, Rational, BitMasking, Force
}

public enum ECompuScaleType { Conversion, InverseConversion, Text }

public enum EArgumentDirection { In, Out, InOut, Input = In, In_Out = InOut }

public enum EArraySizeSemantics { FixedSize, VariableSize }

/// <summary>Named by the converter's own J1939 frame; no value is read.</summary>
public enum EPDUType { }
