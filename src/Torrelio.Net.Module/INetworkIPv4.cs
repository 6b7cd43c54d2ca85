using System.Net;
using System.Net.NetworkInformation;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Represents a module with IPv4 network configuration.
    /// </summary>
    public interface INetworkIPv4 : IModule
    {
        /// <summary>
        /// Gets a value indicating whether the module supports configuration of its DNS.
        /// </summary>
        /// <value>
        /// <c>true</c> if the module support the configuration of its DNS; <c>false</c> otherwise.
        /// </value>
        bool IsDnsSupported { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the module is configured to use DHCP.
        /// </summary>
        /// <value>
        /// <c>true</c> if this module is configured to use DHCP; <c>false</c> if this module is configured to use a static IP address.
        /// </value>
        bool IsDhcpMode
        {
            // Switching to DHCP leaves the static address, mask and gateway values in place; they
            // apply only when this is false.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Internet Protocol (IP) address to use in static mode.
        /// </summary>
        /// <value>
        /// The Internet Protocol (IP) address to use in static mode.
        /// </value>
        IPAddress IpAddress
        {
            // For a configurable module, setting these values changes the pending configuration,
            // which takes effect through ApplyConfiguration or is rolled back by
            // DiscardModifiedConfiguration.
            get; set;
        }

        /// <summary>
        /// Gets or sets the primary Domain Name System (DNS) server's Internet Protocol (IP) address.
        /// </summary>
        /// <value>
        /// The primary Domain Name System (DNS) server's Internet Protocol (IP) address.
        /// </value>
        IPAddress PrimaryDnsServerAddress
        {
            // Meaningful only when IsDnsSupported is true.
            get; set;
        }

        /// <summary>
        /// Gets or sets the secondary Domain Name System (DNS) server's Internet Protocol (IP) address.
        /// </summary>
        /// <value>
        /// The secondary Domain Name System (DNS) server's Internet Protocol (IP) address.
        /// </value>
        IPAddress SecondaryDnsServerAddress
        {
            get; set;
        }

        /// <summary>
        /// Setting this is meaningful only when IsHostnameSupported is true.
        /// </summary>
        string Hostname
        {
            get;
            set;
        }

        bool IsHostnameSupported
        {
            get;
        }


        /// <summary>
        /// Gets or sets the subnet mask for the module.
        /// </summary>
        /// <value>
        /// The subnet mask.
        /// </value>
        IPAddress SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the default gateway for the module.
        /// </summary>
        /// <value>
        /// The default gateway.
        /// </value>
        IPAddress DefaultGateway { get; set; }

        /// <summary>
        /// Read-only because the hardware address identifies the module and is not part of its
        /// configuration.
        /// </summary>
        PhysicalAddress MacId { get; }
    }
}
