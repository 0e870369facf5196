/*
 * Defines two notice-level messages shown as popups, each carrying one name as its only parameter
 * and set up entirely by its constructor.
 */
using torneTec.Common.MessageHandler;
using System;

namespace BusConfigurationManager.Messages
{
    public class IDS_USEROBJECT_REMOVED : BaseMessage
    {
        public IDS_USEROBJECT_REMOVED(String userObjectName) : base(Severity.Notice)
        {
            ModuleName = "BusNavigator";
            MainModuleNumber = 71;
            SubModuleNumber = 101;
            MessageCode = 1;
            DialogFormat = DialogFormat.Popup;
            AddParameter(userObjectName);
        }
    }

    public class IDS_ITEM_NOT_IMPORTED : BaseMessage
    {
        public IDS_ITEM_NOT_IMPORTED(String itemName) : base(Severity.Notice)
        {
            ModuleName = "BusNavigator";
            MainModuleNumber = 71;
            SubModuleNumber = 101;
            // Only this code, 2 rather than 1, sets it apart from the removal message; the module
            // name, numbers, severity and dialog format are the same.
            MessageCode = 2;
            DialogFormat = DialogFormat.Popup;
            AddParameter(itemName);
        }
    }
}
