using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Enum representing different types of checksums used in LIN in serialization of a LDF file, different types of checksummation are applied based on the protocol version used in a particular bus (usually 2.0 and 2.1).

    /// <see href="https://www.csselectronics.com/pages/lin-checksum#:~:text=The%20LIN%20checksum%20comes%20in,%27%20checksums%2C%20as%20we%20explain%20here.">LIN Sync Break</see>
    /// </summary>
    public enum FxELINChecksumType
    {
        /// <summary>
        /// Unknown LIN checksum type
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// LIN checksum type is Classic, LIN 1.3 uses only the data bytes of a message for its checksum. In other words, the PID is not included in the checksum.
        /// </summary>
        CLASSIC,

        /// <summary>
        /// Enhanced adds the PID to the checksum, this is important so we check for transmission errors in the message ID as well, because some errors would not be detected without it.
        /// </summary>
        ENHANCED
    }
}
