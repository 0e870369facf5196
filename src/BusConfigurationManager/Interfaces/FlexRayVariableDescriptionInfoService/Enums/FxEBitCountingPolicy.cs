using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Enum representing the different types of bit counting policies for a frame or signal as set in the DBC,
    /// every signal has a Data Format Specifier, this is a bit in the uint16_t signal id, and it specifies the bit patterns generated for the
    /// signal when Restbus Simulation generates all possible data values of the signal.  Monotonic means One,Zero,One,Zero

    /// </summary>
    public enum FxEBitCountingPolicy
    {
        /// <summary>
        /// Unknown bit counting policy.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Monotone bit counting policy i.e 1,0,1,0 bit pattern.
        /// </summary>
        MONOTONE,

        /// <summary>
        /// Sawtooth bit counting policy i.e 1,01,2,11,21,31 bit pattern.
        /// </summary>
        SAWTOOTH
    } 
}
