namespace torneTec.BusNavigator.Data.Model.UserObjects.Enums
{
    /// <summary>
    /// The identifier format of the CAN messages a filter condition passes: standard (11 bit) or extended (29 bit), CAN FD with or without bit rate switch.
    /// </summary>
    public enum MessageFormat
    {
        NONE = -1,
        STD = 0,
        XTD = 1,
        STD_CAN_FD_BRS0 = 2,
        XTD_CAN_FD_BRS0 = 5,
        STD_CAN_FD_BRS1 = 6,
        XTD_CAN_FD_BRS1 = 7,
    }
}
