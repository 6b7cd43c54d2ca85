using System;
using System.Text;

namespace TORRELIO.Common
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns the type, message and stack trace of the exception and of each of its inner
        /// exceptions, outermost first.
        /// </summary>
        public static string FullDescription(this Exception exc)
        {
            var description = new StringBuilder();

            for (Exception current = exc; current != null; current = current.InnerException)
            {
                if (current != exc)
                {
                    description.AppendLine().AppendLine("Inner exception:");
                }

                description.AppendLine(current.GetType().FullName + ": " + current.Message);
                description.AppendLine(current.StackTrace);
            }

            return description.ToString();
        }
    }
}
