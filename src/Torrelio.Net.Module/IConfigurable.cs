using System;
using System.Threading.Tasks;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Represents a reconfigurable module.
    /// </summary>
    public interface IConfigurable : IModule
    {
        /// <summary>
        /// Applies the current configuration to the module.
        /// </summary>
        /// <param name="timeout">
        /// The amount of time to wait for a response before timing out.
        /// </param>
        /// <returns>
        /// Returns the operation result.
        /// </returns>
        Task<ModuleOperationResult> ApplyConfiguration(TimeSpan timeout);

        /// <summary>
        /// Rolls back any configuration changes to their previous values.
        /// </summary>
        void DiscardModifiedConfiguration();
    }
}
