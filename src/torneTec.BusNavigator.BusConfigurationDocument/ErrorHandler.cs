using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// Collects the messages of the configuration document classes for the log view.
    /// </summary>
    public static class ErrorHandler
    {
        /// <summary>
        /// The messages added to the log view, as code, severity and parameters.
        /// </summary>
        public static List<(int Code, Severity Severity, string[] Parameters)> LogView { get; } = [];

        /// <summary>
        /// The last stack trace message, for diagnosis.
        /// </summary>
        public static string StackTraceMessage { get; private set; }

        public static void AddToLogView(int messageCode, Severity severity, string[] parameters)
        {
            LogView.Add((messageCode, severity, parameters));
        }

        public static void SetStackTraceMessage(string message)
        {
            StackTraceMessage = message;
        }
    }
}
