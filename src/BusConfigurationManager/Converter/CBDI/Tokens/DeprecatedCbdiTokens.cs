/*
 * Holds condition keys that differ from their CbdiTokens counterparts only by spelling IPDU in
 * place of PDU.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens;

internal static class DeprecatedCbdiTokens
{
    // keys of "if conditions"
    internal const string BusCfgIPDURawDataAccess = "BusCfgIPDURawDataAccess";
    internal const string BusCfgIPDUTriggerAccess = "BusCfgIPDUTriggerAccess";
    internal const string BusCfgIPDUEnableAccess = "BusCfgIPDUEnableAccess";
    internal const string BusCfgIPDUCyclicTimingControlAccess = "BusCfgIPDUCyclicTimingControlAccess";
}
