namespace torneTec.BusNavigator.Services.ErrorService
{
    /// <summary>
    /// Numbers of the component's messages in the log view.
    /// </summary>
    public enum MessageNumber
    {
        ConfigurationNotSaved = 2020,
        BusStatisticsNotAvailable = 2021,
    }

    /// <summary>
    /// A message that a caller may show.
    /// </summary>
    public interface IErrorMessage
    {
        long MessageCode { get; }

        string[] MessageParameter { get; }
    }

    public record ErrorMessage(long MessageCode, string[] MessageParameter) : IErrorMessage;
}
