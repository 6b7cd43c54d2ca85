using System.Collections.Generic;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Base contract for every discovered module; the other service interfaces extend it, so one
    /// module can expose several of them.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Gets or sets the authentication that is used when communicating with this module.
        /// </summary>
        object Authentication { get; set; }

        /// <summary>
        /// Gets a value indicating whether authentication is required for communciating with this module.
        /// </summary>
        bool IsAuthenticationRequired { get; }

        /// <summary>
        /// Gets a value indicating whether <see cref="IsAuthenticationRequired"/> is readonly.
        /// </summary>
        bool IsAuthenticationRequiredSupported { get; }

        /// <summary>
        /// Returns a description of the module.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the versions that the module is supporting.
        /// </summary>
        IReadOnlyList<VersionInfo> Versions { get; }
        
    }
}
