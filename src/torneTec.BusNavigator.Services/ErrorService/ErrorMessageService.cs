using torneTec.BusNavigator.Business.Enums;

namespace torneTec.BusNavigator.Services.ErrorService
{
    /// <summary>
    /// Keeps the log view's entries and writes each to <see cref="Output"/>, when one is set.
    /// A dialog has no user here: it is logged as an error and answered with OK.
    /// </summary>
    public class ErrorMessageService : IErrorMessageService
    {
        public TextWriter Output { get; set; }

        public List<LogEntry> LogView { get; } = [];

        public void AddToLogView(long messageCode, Severity severity, params string[] messageParameter)
        {
            var entry = new LogEntry(messageCode, severity, messageParameter);
            LogView.Add(entry);
            Output?.WriteLine(entry);
        }

        public DialogResultCode ShowError(long messageCode, DialogFormat dialogFormat, params string[] messageParameter)
        {
            AddToLogView(messageCode, Severity.Error, messageParameter);
            return DialogResultCode.OK;
        }
    }

    /// <summary>
    /// One message of the log view.
    /// </summary>
    public record LogEntry(long MessageCode, Severity Severity, string[] MessageParameter)
    {
        public override string ToString() => $"{Severity} {MessageCode}: {string.Join(" | ", MessageParameter)}";
    }
}
