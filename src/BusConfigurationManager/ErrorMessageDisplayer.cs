using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Shows the messages of a Bus Manager configuration import through the error message service; the host hands
    /// one in for a run.
    /// </summary>
    public class ErrorMessageDisplayer(IErrorMessageService errorMessageService) : IErrorMessageDisplayer
    {
        private readonly HashSet<int> shownMessageCodes = [];

        IErrorMessageService IErrorMessageDisplayer.ErrorMessageService => errorMessageService;

        /// <summary>
        /// Shows the message the first time its code comes in this run; later it is answered with OK unseen.
        /// </summary>
        public DialogResultCode ShowInformationOnlyOnce(int messageCode, DialogFormat dlgFormat, params string[] messageParameter)
        {
            return shownMessageCodes.Add(messageCode) ? errorMessageService.ShowError(messageCode, dlgFormat, messageParameter) : DialogResultCode.OK;
        }
    }
}
