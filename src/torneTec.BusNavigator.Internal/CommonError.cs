namespace torneTec.BusNavigator.Internal
{
    /// <summary>
    /// Message codes shared by the modules of the Bus Navigator.
    /// </summary>
    public enum CommonError
    {
        InvalidXmlContent = 1,
    }
}
