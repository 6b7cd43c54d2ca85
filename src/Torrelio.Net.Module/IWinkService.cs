using System;
using System.Threading.Tasks;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Winking makes a module identify itself physically so it can be told apart from others found
    /// by discovery.
    /// </summary>
    public interface IWinkService : IModule
    {
        /// <summary>
        /// Gets a value indicating whether module winking is supported.
        /// </summary>
        bool IsWinkable { get; }

        /// <summary>
        /// Gets a value indicating whether module is reponding to wink or not.
        /// </summary>
        bool IsRespondingToWink { get; }

        /// <summary>
        /// Winks specifc module.
        /// </summary>
        /// <param name="timeout">The amount of time to wait for a response before timing out.</param>
        /// <returns>The operation result.</returns>
        Task<ModuleOperationResult> Wink(TimeSpan timeout);
    }
}
