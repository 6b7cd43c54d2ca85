namespace Torrelio.Net.Module
{
    /// <summary>
    /// Represents the possible outcomes when executing an operation on a module.
    /// </summary>
    public enum ModuleOperationResult
    {
        /// <summary>
        /// The operation was completed successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The operation failed because it is unsupported by the module. This is reserved for general unsupported and should not be used to indicate that a feature is unsupported.
        /// </summary>
        Rejected,

        /// <summary>
        /// The operation  failed because it has been rejected by the module due failed authentication.
        /// </summary>
        AuthunticationRejected,

        /// <summary>
        /// The operation failed because it requires authentication the module but no authentication was provided.
        /// </summary>
        AuthenticationRequired,

        /// <summary>
        /// The operation failed because it was rejected by the module due to an unspecified error.
        /// </summary>
        Failed,

        /// <summary>
        /// The operation failed because it has timed out.
        /// </summary>
        Timeout,
    }
}
