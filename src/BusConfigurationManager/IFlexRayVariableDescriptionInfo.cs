/*
 * Declares a read-only lookup contract over a FlexRay description, in which the cluster,
 * controllers, ECUs, channels, PDUs, frames and signals are addressed by string IDs. Methods
 * returning lists give IDs, and the other methods resolve one of those IDs to a name, number or
 * flag. A separate service interface obtains an instance of this contract for a given
 * IBnProcessor.
 */
using torneTec.BusNavigator.Automation.Internal;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    public interface IFlexRayVariableDescriptionInfo
    {
        string GetFileName();

        string GetClusterName();

        string GetClusterID();

        List<string> GetControllerIDs();

        string GetControllerName(string controllerID);

        /// <summary>
        /// Returns an int and passes a second result back through the out parameter startup.
        /// </summary>
        int GetSyncSlotForController(string controllerId, out bool startup);

        List<string> GetEcuIDs();

        string GetEcuName(string id);

        List<string> GetConnectorIDsForEcu(string id);

        string GetIdOfControllerForChannelForEcu(string channelId, string ecuId);

        List<string> GetChannelIDs();

        string GetChannelName(string id);

        bool GetChannelIsA(string id);

        List<string> GetSignalIDs();

        string GetSignalName(string signalId);

        List<string> GetPduIDs();

        string GetPduName(string pduId);

        List<string> GetSignalIDsForPdu(string pduId);

        bool GetPduIsStatic(string id);

        int GetPduSlotId(string id);

        List<string> GetFrameIDs();

        string GetFrameName(string id);

        bool GetFrameIsStatic(string id);

        int GetFrameSlotId(string id);

        /// <summary>
        /// The bool rx joins the channel and ECU IDs in choosing which IDs come back; the next
        /// three methods take the same flag.
        /// </summary>
        List<string> GetPduIDsForChannelForEcu(string channelID, string ecuID, bool rx);

        List<string> GetSubPduIDsForChannelForEcuForMuxPdu(string channelID, string ecuID, string muxPduID, bool rx);

        List<string> GetSignalIDsForPduForChannelForEcu(string pduID, string channelID, string ecuID, bool rx);

        List<string> GetSignalIDsForPduForSubPduForChannelForEcu(string pduID, string subPduID, string channelID, string ecuID, bool rx);
    }



    public interface IFlexRayVariableDescriptionInfoService
    {
        /// <summary>
        /// Produces the description info for the processor passed in.
        /// </summary>
        IFlexRayVariableDescriptionInfo GetFlexRayVariableDescriptionInfo(IBnProcessor processor);
    }
}
