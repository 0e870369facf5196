// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the enums of its model.
namespace torneTec.Common.BusData.Model.Interfaces;

public enum EProtocol { CAN, FLEXRAY, LIN, ETHERNET }

public enum EBitCountingPolicy { UNKNOWN, MONOTONE, SAWTOOTH }

/// <summary>Byte order: Explicit is little endian (MOST-SIGNIFICANT-BYTE-LAST), Implicit big endian (MOST-SIGNIFICANT-BYTE-FIRST).</summary>
public enum EEndianness { Explicit, Implicit, Opaque, ebEndiannessUnspecified, MotorolaLsb }

public enum EPDUEntityType
{
    IStandardIPDU, IContainerIPDU, IMultiplexedIPDU, ISecuredIPDU, IGeneralPurposeIPDU, IGeneralPurposeISignalIPDU,
    DCM, NMPDU, NPDU, J1939TP, J1939DString, SocketConnectionIPDUIdentifier
}

public enum EContainerIPDUHeaderType { ebContainerIPDUHeaderNone, ebContainerIPDUHeaderShort, ebContainerIPDUHeaderLong }

public enum ESecuredPduHeader { ebSE_OFF, ebSE_SHORT, ebSE_LONG, ebSE_PREVIOUS }

public enum ECanFrameTxBehavior { Can, Canfd }

public enum ECanFrameRxBehavior { Any, Can, Canfd }

public enum EDataType
{
    UNKNOWN, UINT8, UINT16, UINT32, UINT64, SINT8, SINT16, SINT32, SINT64, A_ASCIISTRING, A_ASCIISTRING_V,
    Binary, Ascii16, Unicode2, BitArray16, BitArray32, BitArray64, Real, ExtReal, SignedFixed, UnsignedFixed
}

public enum ECompuMethodCategory
{
    Undefined, Identical, Linear, SclLinear, TextTable, TextTableMapping, ScaleLinearAndText, Rational, BitMasking, Force
}

public enum ECompuScaleType { Conversion, InverseConversion, Text }

public enum EArgumentDirection { In, Out, InOut }

public enum EArraySizeSemantics { FixedSize, VariableSize }

/// <summary>Named by the converter's own J1939 frame; no value is read.</summary>
public enum EPDUType { }
