using System;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Commands
{
    /// <summary>
    /// Command wrapper for delegate based commands
    /// </summary>
    public class DelegateCommand : Command
    {
        #region Private variables

        private readonly Action<object> execute;
        private Func<object, bool> canExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates delegate command that execute the given handler.
        /// </summary>
        /// <param name="executeHandler">The handler to execute.</param>
        [Assert]
        public DelegateCommand( Action<object> executeHandler )
        {
            execute = executeHandler;
        }

        /// <summary>
        /// Creates delegate command that execute the given handler. The execute handler cannot use the parameter anyway.
        /// </summary>
        /// <param name="executeHandler">The handler to execute.</param>
        [Assert]
        public DelegateCommand( Action executeHandler )
        {
            execute = p => executeHandler();
        }

        /// <summary>
        /// Creates delegate command that execute the given handler. It also checks whether can execute using given boolean result Func.
        /// </summary>
        /// <param name="executeHandler">The handler to execute.</param>
        /// <param name="canExecuteHandler">The can execute handler.</param>
        [Assert]
        public DelegateCommand( Action<object> executeHandler, Func<object, bool> canExecuteHandler )
        {
            execute = executeHandler;
            canExecute = canExecuteHandler;
        }

        /// <summary>
        /// Creates delegate command that execute the given handler. The execute handler cannot use the parameter 
        /// anyway. It also checks whether can execute using given boolean result Func.
        /// </summary>
        /// <param name="executeHandler">The handler to execute.</param>
        /// <param name="canExecuteHandler">The can execute handler.</param>
        [Assert]
        public DelegateCommand( Action executeHandler, Func<object, bool> canExecuteHandler )
        {
            execute = p => executeHandler();
            canExecute = canExecuteHandler;
        }
        #endregion

        #region ICommand method implementations

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public override void Execute( object parameter )
        {
            if ( !CanExecute( parameter ) )
            {
                throw new InvalidOperationException( "The command cannot be executed because the canExecute action returned false." );
            }

            execute( parameter );
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// A <see cref="T:System.Boolean"/> and is true if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute( object parameter )
        {
            // return true by default
            return canExecute == null || canExecute( parameter );
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Disposes the command.
        /// </summary>
        public override void DisposeCommand()
        {
            canExecute = null;
            base.DisposeCommand();
        }

        #endregion
    }
}
