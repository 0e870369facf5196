namespace torneTec.BusNavigator.Internal
{
    /// <summary>
    /// Severity of a message of the log view.
    /// </summary>
    public enum Severity
    {
        Error,
    }
}
