using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxByteOrderConstants
    {
        /// <summary>
        /// Not defined.
        /// <remarks>
        /// With <b>FW</b> the byte order of the legacy FIBEX variant is used.
        /// <br></br>
        /// The older an exported (and therefore serialized) project file that is loaded with <b>RTOSSB</b>, the greater the chance for encountering this type of byte order.
        /// </remarks>
        /// </summary>
        vdbocUnspecified = 0,

        /// <summary>
        /// Byte order of a FIBEX variant that uses the Intel byte order.
        /// </summary>
        vdbocIntel = 1,

        /// <summary>
        /// Byte order of a FIBEX variant that uses the Motorola byte order.
        /// </summary>
        vdbocMotorola = 2
    }
}
