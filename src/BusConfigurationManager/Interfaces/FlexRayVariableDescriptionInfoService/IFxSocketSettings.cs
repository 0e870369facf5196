using System;
using System.Linq;
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Add-on interface defining the socket type supported within the wider FlexRay environment.
    /// </summary>
    public interface IFxSocketSettings
    {
        /// <summary>
        /// Property representing the address mode type determining the address requirement (multicast vs unicast) for a socket.
        /// </summary>
        FxAddressingType? AddressingType { get; }

        /// <summary>
        /// Property representing the transport type (TCP or UDP).
        /// </summary>
        FxTransportProtocolType? TransportProtocolType { get; }

        /// <summary>
        /// Property representing the port number of the socket.
        /// Not specified for the slave side systems defined on the FlexRay Master.
        /// </summary>
        uint? PortNumber { get; }

        /// <summary>
        /// Property indicating if a port number should be assigned dynamically to the socket.
        /// </summary>
        bool? IsPortNumberDynamicallyAssigned { get; }

        /// <summary>
        /// Property representing the IP address of the socket when IPv4 or IPv6 is used.
        /// Not specified for the slave side systems defined on the FlexRay Master.
        /// </summary>
        string? IpAddress { get; }

        /// <summary>
        /// Property representing the IPv6 address source used for configuring the IPv6 address on the socket.
        /// Only required while using IPv6.
        /// </summary>
        FxIpv6AddressSource? Ipv6AddressSource { get; }

        /// <summary>
        /// Property representing the IPv4 address source used for configuring the IPv4 address on the socket.
        /// Only required while using IPv4.
        /// </summary>
        FxIpv4AddressSource? Ipv4AddressSource { get; }

        /// <summary>
        /// Property representing the Network Mask (NM) associated with the IP address.
        /// Required while using the IPv4 address source:
        /// - Auto-IP or Auto-IP-doip
        /// - Fixed
        /// </summary>
        string? NetworkMask { get; }

        /// <summary>
        /// Property representing the Default Gateway address associated with the IP address.
        /// Required while using the IPv4 address source:
        /// - Fixed
        /// This property is representing the Default Gateway address associated with the IP addres.
        /// </summary>
        string? DefaultGateway { get; }

        /// <summary>
        /// Property representing the pefix length associated with the INet6 IP address.
        /// </summary>
        uint? IpAddressPrefixLength { get; }

        /// <summary>
        /// Identifies the Internet address family that an instance of the Socket class can use to connect to another host over a network.
        /// This property gets the source of the address family that will be used while configuring the Ethernet (eth0) control unit based on the IP protocol version (IPv4 or IPv6).
        /// </summary>
        public FxAddressFamily AddressFamily { get; }
    }
}
