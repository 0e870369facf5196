using torneTec.BusNavigator.Business.Enums;

namespace torneTec.BusNavigator.Services.ErrorService
{
    /// <summary>
    /// Severity of a message of the log view.
    /// </summary>
    public enum Severity
    {
        Error,
        Warning,
        Notice,
        MessageBox,
    }

    /// <summary>
    /// Buttons of the dialog that shows a message.
    /// </summary>
    public enum DialogFormat
    {
        OK,
        OkOnly,
        Text,
    }

    /// <summary>
    /// Shows the Bus Navigator's messages: in the log view or in a dialog.
    /// </summary>
    public interface IErrorMessageService
    {
        void AddToLogView(long messageCode, Severity severity, params string[] messageParameter);

        DialogResultCode ShowError(long messageCode, DialogFormat dialogFormat, params string[] messageParameter);
    }
}
