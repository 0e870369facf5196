/*
 * Describes how an Ethernet socket is reached: addressing, transport protocol, port and the IPv4
 * or IPv6 address with its source, mask and gateway. Every setting but AddressFamily is nullable
 * or a reference, so an unset value stays null and is told apart from a real one such as port 0 or
 * Unicast.
 */
namespace torneTec.BusNavigator.Data.Model.Bus.Ethernet
{
    public enum AddressingType
    {
        Unicast,
        Multicast,
    }

    public enum TransportProtocolType
    {
        Tcp,
        Udp,
    }

    public enum Ipv4AddressSource
    {
        AutoIp,
        AutoIp_doip,
        Dhcpv4,
        Fixed,
    }

    public enum Ipv6AddressSource
    {
        Dhcpv6,
        Fixed,
        LinkLocal,
        LinkLocal_doip,
        RouterAdvertisement,
    }

    public enum AddressFamily
    {
        InterNetwork,
        InterNetworkV6,
    }

    /// <summary>
    /// How a socket is reached: protocol, port and IP address.
    /// </summary>
    public class SocketSettings
    {
        public AddressingType? AddressingType { get; set; }

        public TransportProtocolType? TransportProtocolType { get; set; }

        public uint? PortNumber { get; set; }

        public bool? IsPortNumberDynamicallyAssigned { get; set; }

        public string IpAddress { get; set; }

        public Ipv4AddressSource? Ipv4AddressSource { get; set; }

        public Ipv6AddressSource? Ipv6AddressSource { get; set; }

        public string NetworkMask { get; set; }

        public string DefaultGateway { get; set; }

        /// <summary>
        /// The count of leading network bits, e.g. 24 for the IPv4 mask 255.255.255.0.
        /// </summary>
        public uint? IpAddressPrefixLength { get; set; }

        /// <summary>
        /// Not nullable, so when never set it reads as InterNetwork (IPv4), the first member.
        /// </summary>
        public AddressFamily AddressFamily { get; set; }
    }
}
