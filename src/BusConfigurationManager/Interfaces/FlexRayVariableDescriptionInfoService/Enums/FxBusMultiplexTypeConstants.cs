using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Defines constants for multiplex types.
    /// To be assigned to the <see cref="IFxIPdu.MultiplexType"/> property of the EthernetIpdu object.
    /// </summary>
    public enum FxBusMultiplexTypeConstants
    {
        Single = 1,
        Multiplex = 2,
        MultiplexDynamicPart = 3,
        MultiplexSwitchedIPDU = 4,
        MultiplexStaticPart = 5,
        MultiplexStaticIPDU = 6
    }
}
