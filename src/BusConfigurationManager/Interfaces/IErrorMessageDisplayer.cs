using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    /// <summary>
    /// Displays organized dialogs.
    /// </summary>
    public interface IErrorMessageDisplayer
    {
        /// <summary>
        /// Internal member of a public interface: only code inside this assembly can reach it, so
        /// implementers must live in this assembly.
        /// </summary>
        internal IErrorMessageService ErrorMessageService { get; }

        /// <summary>
        /// Shows the information only once.
        /// </summary>
        /// <param name="messageCode">The message code.</param>
        /// <param name="dlgFormat">The DLG format.</param>
        /// <param name="messageParameter">The message parameter.</param>
        /// <returns>The user response.</returns>
        DialogResultCode ShowInformationOnlyOnce(int messageCode, DialogFormat dlgFormat, params string[] messageParameter);
    }
}
