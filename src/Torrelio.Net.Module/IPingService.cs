using System;
using System.Threading.Tasks;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Represents a module with the ping service.
    /// </summary>
    public interface IPingService : IModule
    {
        /// <summary>
        /// Pings the module.
        /// </summary>
        /// <param name="timeout">
        /// The amount of time to wait for a response before timing out.
        /// </param>
        /// <returns>
        /// The operation result.
        /// </returns>
        Task<ModuleOperationResult> Ping(TimeSpan timeout);
    }
}
