using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Selvadex.Core.UI.Mvvm.Commands
{
    /// <summary>
    /// This is a base class for defining an instance of <see cref="ICommand"/> excepting that it provides the event that handles the 
    /// CanExecute changed event.
    /// </summary>
    public abstract class Command : ICommand
    {
        #region Private members

        private readonly List<EventHandler> canExecuteChangedDelegates = new List<EventHandler>();

        #endregion

        #region Implementation of ICommand

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChangedDelegates.Add( value );
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
                canExecuteChangedDelegates.Remove( value );
            }
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public abstract void Execute( object parameter );

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// A <see cref="T:System.Boolean"/> and is true if this command can be executed; otherwise, false.
        /// </returns>
        public abstract bool CanExecute( object parameter );
        #endregion

        /// <summary>
        /// Invalidates command status.
        /// </summary>
        public void InvalidateCommandStatus()
        {
            foreach ( var eventHandler in canExecuteChangedDelegates )
            {
                eventHandler( this, new EventArgs() );
            }
        }

        #region Implicit cast to event handler

        /// <summary>
        /// Gets implicitly event handler to execute this command with default execute handler or later registered one.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static implicit operator EventHandler( Command command )
        {
            return command.GetExecuteHandler();
        }

        /// <summary>
        /// Gets the execute handler
        /// </summary>
        /// <returns></returns>
        public EventHandler GetExecuteHandler()
        {
            // do not pass any event argument
            return ( sender, e ) => Execute( e );
        }

        /// <summary>
        /// Gets the execute handler
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public EventHandler GetExecuteHandler( object parameter )
        {
            // do not pass any event argument but pass given argument
            return ( sender, e ) => Execute( parameter );
        }

        /// <summary>
        /// Gets the execute handler
        /// </summary>
        /// <param name="commandParameterResolver">The command parameter resolver.</param>
        /// <returns></returns>
        public EventHandler GetExecuteHandler( Func<object, EventArgs, object> commandParameterResolver )
        {
            // do not pass any event argument but try to resolve the command parameter
            // from the given arguments
            return ( sender, e ) => Execute( commandParameterResolver( sender, e ) );
        }

        #endregion

        #region Disposable implementation

        /// <summary>
        /// Disposes the command.
        /// </summary>
        public virtual void DisposeCommand()
        {
        }

        #endregion
    }
}
