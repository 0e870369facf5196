using torneTec.BusCodingLib;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939
{
    /// <summary>
    /// The J1939 name and address of a network node.
    /// </summary>
    public interface IJ1939NodeInfo : IBnObject
    {
        string Name { get; }

        int? Address { get; }
    }

    /// <summary>
    /// The fields of a J1939 frame's 29-bit identifier.
    /// </summary>
    public interface IJ1939ConnectionInfo
    {
        byte Priority { get; }

        uint Pgn { get; }

        uint SourceAddress { get; }

        PduFormat PduFormat { get; }

        /// <summary>
        /// The destination address (PDU1) or the group extension (PDU2).
        /// </summary>
        uint PduSpecific { get; }
    }
}
