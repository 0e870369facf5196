namespace torneTec.BusNavigator.Business.Enums
{
    /// <summary>
    /// The time a logging stamps its entries with.
    /// </summary>
    public enum TimeAxis
    {
        SyncTime,
        ApplicationTime,
    }

    /// <summary>
    /// The kind of real-time system the bus configuration is for.
    /// </summary>
    public enum SystemType
    {
        Default,
        eTMC350,
    }
}
