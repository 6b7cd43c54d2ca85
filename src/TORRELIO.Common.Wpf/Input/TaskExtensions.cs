using System;
using System.Threading.Tasks;

namespace TORRELIO.Common.Wpf.Input
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Awaits the task without making the caller wait. An exception of the task goes to the
        /// error handler; when the handler returns false it is thrown on, so it surfaces as
        /// unhandled on the caller's synchronization context (the UI thread for a command).
        /// </summary>
        public static async void FireAndForgetWithExceptionHandling(this Task task, Func<Exception, bool> errorHandler)
        {
            try
            {
                await task;
            }
            catch (Exception exc)
            {
                if (!errorHandler(exc))
                {
                    throw;
                }
            }
        }
    }
}
