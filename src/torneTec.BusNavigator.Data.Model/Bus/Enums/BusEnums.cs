/*
 * Enumerations for bus kinds, protocols, transfer directions and message kinds that the object
 * model shares; MessageType is the only flag set among them.
 */
namespace torneTec.BusNavigator.Data.Model.Bus.Enums
{
    public enum BusType
    {
        CAN,
        Lin,
        FlexRay,
        Ethernet,
    }

    public enum ProtocolType
    {
        UNKNOWN,
        CAN,
        CANStandard,
        LIN,
        FlexRay,
        Ethernet,
        J1939,
        RtI,
    }

    public enum Direction
    {
        None,
        Rx,
        Tx,
        RxTx,
    }

    /// <summary>
    /// Each member is its own power of two, so kinds combine with | and are tested with a mask or
    /// HasFlag. For example, Pdu | Multiplexed is 16 + 512 = 528, and Unknown (0) means no kind.
    /// </summary>
    [Flags]
    public enum MessageType
    {
        Unknown = 0,
        Static = 1,
        Dynamic = 2,
        Monitoring = 4,
        SubPdu = 8,
        Pdu = 16,
        NM = 32,
        Raw = 64,
        Container = 128,
        J1939 = 256,
        Multiplexed = 512,
        GeneralPurpose_N_USData = 1024,
        ContainedMessage = 1 << 11,
        Ethernet = 1 << 12,
        HighLevelPDU = 1 << 13,
        EthernetMultiplexed = 1 << 14,
        MultiplexSwitchedIPDU = 1 << 15,
        DynamicPDU = 1 << 16,
        MultiplexedPDU = 1 << 17,
        MultiplexedStaticPDU = 1 << 18,
    }
}
