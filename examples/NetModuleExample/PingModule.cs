/*
 * Implements IPingService by sending one ICMP echo to a fixed address and turning the reply status
 * into a ModuleOperationResult. Authentication is reported as neither required nor supported, and
 * the version list holds a single "Ping" 1.0 entry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Torrelio.Net.Module;

namespace NetModuleExample
{
    /// <summary>
    /// A module that answers pings for one network address.
    /// </summary>
    public class PingModule : IPingService
    {
        /// <summary>
        /// Fixed at construction; used for both Description and every ping.
        /// </summary>
        private readonly IPAddress address;

        public PingModule(IPAddress address)
        {
            this.address = address;
        }

        /// <summary>
        /// Stored but never read by this class.
        /// </summary>
        public object Authentication { get; set; }

        public bool IsAuthenticationRequired => false;

        public bool IsAuthenticationRequiredSupported => false;

        public string Description => "Ping module for " + this.address;

        public IReadOnlyList<VersionInfo> Versions { get; } = new[] { new VersionInfo("Ping", "1.0") };

        public async Task<ModuleOperationResult> Ping(TimeSpan timeout)
        {
            using (var ping = new Ping())
            {
                // The timeout is truncated to whole milliseconds, so 2.5 s becomes 2500 and
                // sub-millisecond parts are dropped.
                PingReply reply = await ping.SendPingAsync(this.address, (int)timeout.TotalMilliseconds);

                switch (reply.Status)
                {
                    case IPStatus.Success:
                        return ModuleOperationResult.Success;
                    case IPStatus.TimedOut:
                        return ModuleOperationResult.Timeout;
                    // Any status other than Success or TimedOut, such as an unreachable host,
                    // counts as Failed.
                    default:
                        return ModuleOperationResult.Failed;
                }
            }
        }
    }
}
