/*
 * Holds the fixed hardware token strings for CAN, LIN and Ethernet as read-only static properties.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens
{
    internal static class BusManagerSpecificTokens
    {
        #region Internal Static Properties

        internal static string RtCanHw => @"RT-CANHW";
        internal static string RtLinHw => @"RT-LINHW";
        internal static string RtEthernetHw => @"RT-ETHERNETHW";

        #endregion

    }
}
