namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    /// <summary>
    /// Message codes of the Bus Manager configuration import for the log view.
    /// </summary>
    internal enum TraceId
    {
        LogToCommunicationControllerFailed = 2076,
    }
}
