/*
 * Wraps an asynchronous delegate as a WPF ICommand, in one form that takes a typed parameter and
 * one that takes none. ICommand.Execute starts ExecuteAsync. ExecuteAsync sets a running flag
 * under a lock, awaits the delegate, then clears the flag and asks CommandManager to query the
 * commands again. CanExecute reports false while the flag is set, so bound controls are disabled
 * during a run. Handlers added to CanExecuteChanged are also attached to
 * CommandManager.RequerySuggested, and that event is what delivers the requery to them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TORRELIO.Common.Wpf.Input
{
    /// <summary>
    /// The parameter WPF passes in is cast to T, so it must be a T. It may be null only when T is a
    /// reference type or a nullable type.
    /// </summary>
    public sealed class AsyncCommand<T> : IAsyncCommand<T>
    {
        private readonly Func<T, Task> taskToExecute;

        private readonly Func<T, bool> canExecute;

        private readonly Func<Exception, bool> errorHandler;

        /// <summary>
        /// True only between the start and the end of a run in ExecuteAsync. Every read and write
        /// of it happens under lockForTaskIsRunning.
        /// </summary>
        private bool taskIsRunning;

        private EventHandler canExecuteChangedListeners;

        private readonly object lockForTaskIsRunning = new object();

        /// <summary>
        /// Adds or removes the handler with a compare-and-exchange loop, so two threads subscribing
        /// at once cannot lose each other's update. The same change is then applied to
        /// CommandManager.RequerySuggested.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canExecuteChangedListeners;

                do
                {
                    previousHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.canExecuteChangedListeners, updatedHandler, previousHandler);

                // if the original handler is different from the starting CanExecute handler, redo if needed.
                } while (currentHandler != previousHandler);

                CommandManager.RequerySuggested += value;
            }

            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canExecuteChangedListeners;

                do
                {
                    previousHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.canExecuteChangedListeners, updatedHandler, previousHandler);

                // if the original handler is different from the starting CanExecute handler, redo if needed.
                } while (currentHandler != previousHandler);

                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Does not raise CanExecuteChanged itself. It makes WPF raise RequerySuggested, which
        /// reaches the handlers subscribed through the accessors above.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Adapts an IErrorHandler into the delegate form. A null handler stays null, so the other
        /// constructor supplies its default.
        /// </summary>
        public AsyncCommand(Func<T, Task> taskToExecute, Func<T, bool> canExecute = null, IErrorHandler errorHandler = null)
            : this
            (
                taskToExecute,
                canExecute,
                errorHandler == null ? (Func<Exception, bool>)null : exc => errorHandler.HandleError(exc)
            )
        {
        }

        public AsyncCommand(
            Func<T, Task> taskToExecute,
            Func<T, bool> canExecute = null,
            Func<Exception, bool> errorHandler = null)
        {
            this.taskToExecute = taskToExecute ?? throw new NullReferenceException(nameof(taskToExecute));
            // A null canExecute means the command can always run. A null errorHandler becomes a
            // handler that returns false for every exception.
            this.canExecute = canExecute ?? (_ => true);
            this.errorHandler = errorHandler ?? (exc => false);
        }

        /// <summary>
        /// The predicate is not called while a run is in progress, because the &amp;&amp; stops at
        /// the running flag.
        /// </summary>
        public bool CanExecute(T parameter)
        {
            bool isRunning;

            lock (this.lockForTaskIsRunning)
            {
                isRunning = this.taskIsRunning;
            }

            return !isRunning && this.canExecute(parameter);
        }

        public async Task ExecuteAsync(T parameter)
        {
            lock (this.lockForTaskIsRunning)
            {
                // A second call during a run fails with InvalidOperationException. Because the
                // method is async, that exception is stored in the returned Task rather than
                // thrown at the call.
                if (this.taskIsRunning)
                    throw new InvalidOperationException("The command is already executing.");

                this.taskIsRunning = true;
            }

            // The flag is cleared in finally, so a delegate that throws does not leave the command
            // disabled.
            try
            {
                await this.taskToExecute(parameter);
            }
            finally
            {
                lock (this.lockForTaskIsRunning)
                {
                    this.taskIsRunning = false;
                }

                // Asks WPF to query CanExecute again now that the run has ended, whether the task
                // succeeded or threw.
                this.RaiseCanExecuteChanged();
            }
        }

        #region Interface implementations

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            // Starts ExecuteAsync without awaiting it and hands the resulting task, together with
            // errorHandler, to TaskExtensions.FireAndForgetWithExceptionHandling. Execute returns
            // before the run ends.
            TaskExtensions.FireAndForgetWithExceptionHandling(this.ExecuteAsync((T)parameter), this.errorHandler);
        }
        #endregion
    }

    /// <summary>
    /// Same design as AsyncCommand&lt;T&gt;, but the delegate and the predicate take no parameter,
    /// and the parameter from ICommand is ignored.
    /// </summary>
    public sealed class AsyncCommand : IAsyncCommand
    {
        private readonly Func<Task> taskToExecute;

        private readonly Func<bool> canExecute;

        private readonly Func<Exception, bool> errorHandler;

        private bool taskIsRunning;

        private EventHandler canExecuteChangedListeners;

        private readonly object lockForTaskIsRunning = new object();

        public event EventHandler CanExecuteChanged
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canExecuteChangedListeners;

                do
                {
                    previousHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.canExecuteChangedListeners, updatedHandler, previousHandler);

                // if the original handler is different from the starting CanExecute handler, redo if needed.
                } while (currentHandler != previousHandler);

                CommandManager.RequerySuggested += value;
            }

            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.canExecuteChangedListeners;

                do
                {
                    previousHandler = currentHandler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.canExecuteChangedListeners, updatedHandler, previousHandler);

                // if the original handler is different from the starting CanExecute handler, redo if needed.
                } while (currentHandler != previousHandler);

                CommandManager.RequerySuggested -= value;
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        public AsyncCommand(Func<Task> taskToExecute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
            : this
            (
                taskToExecute,
                canExecute,
                errorHandler == null ? (Func<Exception, bool>)null : exc => errorHandler.HandleError(exc)
            )
        {
        }

        public AsyncCommand(
            Func<Task> taskToExecute,
            Func<bool> canExecute = null,
            Func<Exception, bool> errorHandler = null)
        {
            this.taskToExecute = taskToExecute ?? throw new NullReferenceException(nameof(taskToExecute));
            this.canExecute = canExecute ?? (() => true);
            this.errorHandler = errorHandler ?? (exc => false);
        }

        public bool CanExecute()
        {
            bool isRunning;

            lock (this.lockForTaskIsRunning)
            {
                isRunning = this.taskIsRunning;
            }

            return !isRunning && this.canExecute();
        }

        public async Task ExecuteAsync()
        {
            lock (this.lockForTaskIsRunning)
            {
                if (this.taskIsRunning)
                    throw new InvalidOperationException("The command is already executing.");

                this.taskIsRunning = true;
            }

            try
            {
                await this.taskToExecute();
            }
            finally
            {
                lock (this.lockForTaskIsRunning)
                {
                    this.taskIsRunning = false;
                }

                this.RaiseCanExecuteChanged();
            }
        }

        #region Interface implementations

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            // Same fire-and-forget start as the generic form. The parameter passed by WPF is
            // discarded.
            TaskExtensions.FireAndForgetWithExceptionHandling(this.ExecuteAsync(), this.errorHandler);
        }
        #endregion
    }
}
