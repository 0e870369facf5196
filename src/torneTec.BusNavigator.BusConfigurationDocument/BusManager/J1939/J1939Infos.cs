/*
 * These are immutable holders for J1939 data. A node carries a name and an optional address. A
 * connection carries the fields that make up a J1939 identifier: priority, PGN, source address,
 * PDU format and PDU specific.
 */
using torneTec.BusCodingLib;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939;

namespace torneTec.BusNavigator.BusConfigurationDocument.BusManager.J1939
{
    public class J1939NodeInfo(string name, int? address) : IJ1939NodeInfo
    {
        /// <summary>
        /// Parent is the only settable member here and is not taken by the constructor.
        /// </summary>
        public object Parent { get; set; }

        public string Name { get; } = name;

        public int? Address { get; } = address;
    }

    public class J1939ConnectionInfo(byte priority, uint pgn, uint sourceAddress, PduFormat pduFormat, uint pduSpecific) : IJ1939ConnectionInfo
    {
        public byte Priority { get; } = priority;

        public uint Pgn { get; } = pgn;

        public uint SourceAddress { get; } = sourceAddress;

        public PduFormat PduFormat { get; } = pduFormat;

        public uint PduSpecific { get; } = pduSpecific;
    }
}
