namespace Torrelio.Net.Module
{
    /// <summary>
    /// Gets the restart mode that determines when the device is restarted
    /// </summary>
    public enum RestartMode
    {
        /// <summary>
        /// Default is the first member and so has the value zero, which an uninitialised
        /// RestartMode takes.
        /// </summary>
        Default,
        Delayed
    }
}
