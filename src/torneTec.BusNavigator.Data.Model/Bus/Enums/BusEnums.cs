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

    [Flags]
    public enum MessageType
    {
        Unknown = 0,
        Static = 1,
        Dynamic = 2,
        Monitoring = 4,
        SubPdu = 8,
    }
}
