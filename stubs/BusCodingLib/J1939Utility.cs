// Stand-in for the maker's bus coding library (torneTec.BusCodingLib): splitting of J1939 CAN identifiers.
namespace torneTec.BusCodingLib;

/// <summary>PDU1: the PDU specific byte is a destination address; PDU2: it is a group extension of the PGN.</summary>
public enum PduFormat { Pdu1, Pdu2 }

public static class J1939Utility
{
    /// <summary>
    /// Splits a 29-bit J1939 identifier: priority (bits 26-28), parameter group number (bits 8-25, without the PDU
    /// specific byte when the PDU format byte is below 240), source address (bits 0-7), PDU format and PDU specific
    /// byte (bits 8-15). Returns false when the identifier has more than 29 bits.
    /// </summary>
    public static bool TrySplitJ1939CanId(uint canId, out byte priority, out uint pgn, out byte sourceAddress,
        out PduFormat pduFormat, out uint pduSpecific)
    {
        priority = (byte)((canId >> 26) & 0x7);
        pduSpecific = (canId >> 8) & 0xFF;
        sourceAddress = (byte)(canId & 0xFF);
        pduFormat = ((canId >> 16) & 0xFF) < 240 ? PduFormat.Pdu1 : PduFormat.Pdu2;
        pgn = (canId >> 8) & 0x3FFFF;
        if (pduFormat == PduFormat.Pdu1) pgn &= 0x3FF00;
        return canId <= 0x1FFFFFFF;
    }
}
