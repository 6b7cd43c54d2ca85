using System;
using System.Threading.Tasks;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Represents a module with a restart service.
    /// </summary>
    public interface IRestartService : IModule
    {

        /// <summary>
        /// Restarts the module.
        /// </summary>
        /// <param name="mode">Determines if the restart should be scheduled or execute immediately</param>
        /// <param name="timeout">The amount of time to wait for a response before timing out.</param>
        /// <returns>The operation result</returns>
        Task<ModuleOperationResult> Restart(RestartMode mode, TimeSpan timeout);
    }
}
