using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Add-on used within the with IFxEthernetConfiguration for the specific case of auto-subscription
    /// MultiplexSwitched IPdus.
    /// </summary>
    public interface IFxSwitchedIPdu: IFxIPdu
    {
        /// <summary>
        /// The selector code identify one switched Pdu within the EthernetManager. This code is the identifier from the signal
        /// defined as "Switch Selector" and is mutually exclusive with the identifier port or socket.
        /// </summary>
        long SwitchCode { get; }
    }
}
