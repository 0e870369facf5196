namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Data
{
    /// <summary>
    /// The bus type as the monitoring views name it.
    /// </summary>
    public enum BusType
    {
        CAN,
        LIN,
        FlexRay,
        Ethernet,
    }
}
