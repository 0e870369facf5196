using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// Hands the messages of the configuration document classes to the log view of the error message service.
    /// </summary>
    public static class ErrorHandler
    {
        /// <summary>
        /// The last stack trace message, for diagnosis.
        /// </summary>
        public static string StackTraceMessage { get; private set; }

        public static void AddToLogView(int messageCode, Internal.Severity severity, string[] parameters)
        {
            BusNavigatorServiceProvider.GetService<IErrorMessageService>()?.AddToLogView(messageCode, Enum.Parse<Severity>(severity.ToString()), parameters);
        }

        public static void SetStackTraceMessage(string message)
        {
            StackTraceMessage = message;
        }
    }
}
