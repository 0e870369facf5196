namespace torneTec.BusNavigator.BusConfigurationManager.Enums
{
    /// <summary>
    /// The data type of a signal's monitoring (SignalDecodingInfo.DataType); 2 and 3 are the 32 and 64 bit floats.
    /// </summary>
    public enum E_MM_DataType
    {
        UnSigned = 0,
        Signed = 1,
        AutomationString = 4,
        AutomationArrayString = 5,
    }
}
