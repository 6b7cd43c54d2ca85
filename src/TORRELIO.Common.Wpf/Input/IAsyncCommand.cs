using System.Threading.Tasks;
using System.Windows.Input;

namespace TORRELIO.Common.Wpf.Input
{
    /// <summary>
    /// A command whose work is an awaitable task for a typed parameter.
    /// </summary>
    public interface IAsyncCommand<T> : ICommand
    {
        /// <summary>Runs the command's task for the parameter.</summary>
        Task ExecuteAsync(T parameter);

        /// <summary>Tells whether the command can run now for the parameter.</summary>
        bool CanExecute(T parameter);
    }

    /// <summary>
    /// A command whose work is an awaitable task and that takes no parameter.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>Runs the command's task.</summary>
        Task ExecuteAsync();

        /// <summary>Tells whether the command can run now.</summary>
        bool CanExecute();
    }
}
