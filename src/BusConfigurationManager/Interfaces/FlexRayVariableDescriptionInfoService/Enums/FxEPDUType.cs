using System;
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Enum representing the different type of ethernet pdu an FlexRay ECU can use for communication, each type deals with different types of communication patterns, e.e TCP connection or UDP Connection.
    /// </summary>
    public enum FxEPDUType
    {
        /// <summary>
        /// Unknown Ethernet Pdu type.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Ethernet Pdu type for Application.
        /// </summary>
        APPLICATION,

        /// <summary>
        /// BaseApplication Ethernet Pdu type.
        /// </summary>
        BAP,

        /// <summary>
        /// Ethernet Pdu type for Diagnostics request
        /// </summary>
        DIAG_REQUEST,

        /// <summary>
        /// Ethernet Pdu type for Diagnostics response
        /// </summary>
        DIAG_RESPONSE,

        /// <summary>
        /// Ethernet Pdu type for Diagnostic state.
        /// </summary>
        DIAG_STATE,

        /// <summary>
        /// Ethernet Pdu type for NM
        /// </summary>
        NM,

        /// <summary>
        /// Ethernet Pdu type none of the above.
        /// </summary>
        OTHER,

        /// <summary>
        /// Service Ethernet Pdu type for SOME/IP
        /// </summary>
        SERVICE,

        /// <summary>
        /// Ethernet Pdu type for Transport layer.
        /// </summary>
        TPL,

        /// <summary>
        /// Ethernet Pdu type for XCP protocol
        /// </summary>
        XCP_PRE_CONFIGURED,

        /// <summary>
        /// Ethernet Pdu type for XCP protocol
        /// </summary>
        XCP_RUNTIME_CONFIGURED
    }
}
