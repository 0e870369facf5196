namespace torneTec.BusNavigator.Data.Model.UserObjects.Enums
{
    public enum RepeatType
    {
        Infinite,
        Passes,
        Duration,
    }

    public enum RingBufferMode
    {
        Fix,
        Continious,
    }

    /// <summary>
    /// Whether the traffic a filter condition names passes or is blocked (ONLY_ENABLE: the default of the first files).
    /// </summary>
    public enum FilterConditionBehavior
    {
        Pass,
        Block,
        ONLY_ENABLE,
    }

    public enum FilterConditionType
    {
        Range,
        NetworkNode,
        Message,
        Controller,
        Frame,
        Channel,
    }

    /// <summary>
    /// The traffic direction a filter condition names.
    /// </summary>
    public enum Direction
    {
        NONE,
        RX,
        TX,
        TXRX,
    }
}
