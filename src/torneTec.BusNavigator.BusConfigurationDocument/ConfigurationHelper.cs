using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Brings a TRC path of a configuration file into the form of the variable description:
        /// '/' separated, without empty parts or surrounding blanks.
        /// </summary>
        public static string AdjustTRCPath(string trcPath, object owner)
        {
            if (string.IsNullOrEmpty(trcPath))
            {
                return trcPath;
            }

            return string.Join("/", trcPath.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        }

        /// <summary>
        /// The bus type a protocol runs on.
        /// </summary>
        public static BusType ToBusType(this ProtocolType protocolType) => protocolType switch
        {
            ProtocolType.CAN or ProtocolType.CANStandard or ProtocolType.J1939 => BusType.CAN,
            ProtocolType.LIN => BusType.Lin,
            ProtocolType.FlexRay => BusType.FlexRay,
            ProtocolType.Ethernet => BusType.Ethernet,
            _ => throw new ArgumentOutOfRangeException(nameof(protocolType), protocolType, null),
        };

        /// <summary>
        /// The protocol of a bus type.
        /// </summary>
        public static ProtocolType ToProtocolType(BusType busType) => busType switch
        {
            BusType.CAN => ProtocolType.CAN,
            BusType.Lin => ProtocolType.LIN,
            BusType.FlexRay => ProtocolType.FlexRay,
            BusType.Ethernet => ProtocolType.Ethernet,
            _ => ProtocolType.UNKNOWN,
        };
    }
}
