using System;

namespace TORRELIO.Common.Wpf.Input
{
    /// <summary>
    /// Handles the exceptions of a command's task.
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>
        /// Handles the exception; returns true when it was handled, false to let it surface as unhandled.
        /// </summary>
        bool HandleError(Exception exc);
    }
}
