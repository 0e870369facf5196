using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions
{
    public static class BusTypeExtensions
    {
        /// <summary>
        /// The bus type of the object model as the monitoring views name it.
        /// </summary>
        public static Data.BusType ConvertAutomationToBusType(this BusType busType) => busType.MapEnum<Data.BusType>();

        /// <summary>
        /// The bus type a protocol runs on, as the monitoring views name it.
        /// </summary>
        public static Data.BusType ConvertToBusType(this ProtocolType protocolType) => protocolType.ToBusType().ConvertAutomationToBusType();
    }
}
