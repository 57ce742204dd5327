using System;
using System.Reflection;
using System.Threading.Tasks;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Mvvm.Exceptions;

namespace Selvadex.Core.UI.Mvvm.Commands
{
    /// <summary>
    /// Command for invoking controller action.
    /// </summary>
    public class ControllerActionCommand : Command
    {
        #region Private variables

        private readonly string actionName;
        private readonly MethodInfo action;
        private readonly IInputController inputController;
        private Func<object, bool> canExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="ControllerActionCommand"/> class.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        /// <param name="actionName">Name of the action.</param>
        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                       [AssertNotNullEmpty]string actionName )
        {
            this.inputController = inputController;
            this.actionName = actionName;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ControllerActionCommand"/> class without arguments.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        /// <param name="action">The action.</param>
        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                        Func<ActionResult> action )
        {
            this.inputController = inputController;
            this.action = GetActionMethod( action );
        }

        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                        Func<Task<ActionResult>> action )
        {
            this.inputController = inputController;
            this.action = GetActionMethod( action );
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ControllerActionCommand"/> class.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <param name="canExecuteHandler">The can execute handler.</param>
        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                       [AssertNotNullEmpty]string actionName,
                                       Func<object, bool> canExecuteHandler )
        {
            this.inputController = inputController;
            this.actionName = actionName;
            canExecute = canExecuteHandler;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ControllerActionCommand"/> class without arguments.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteHandler">The can execute handler.</param>
        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                       Func<ActionResult> action, Func<object, bool> canExecuteHandler )
        {
            this.inputController = inputController;
            this.action = GetActionMethod( action );
            canExecute = canExecuteHandler;
        }

        [Assert]
        public ControllerActionCommand( IInputController inputController,
                                       Func<Task<ActionResult>> action, Func<object, bool> canExecuteHandler )
        {
            this.inputController = inputController;
            this.action = GetActionMethod( action );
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
                throw new InvalidOperationException( "The command cannot be executed because the CanExecute action returned false." );
            }
            if ( action == null )
            {
                // execute action by name
                inputController.ExecuteAction( actionName, this, parameter );
            }
            else
            {
                inputController.ExecuteAction( action, this, parameter );
            }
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

        #region Helper methods

        protected MethodInfo GetActionMethod( Delegate actionMethod )
        {
            try
            {
                using ( var recorder = new ActionRecorder() )
                {
                    actionMethod.DynamicInvoke();
                    return recorder.ActionMethod;
                }
            }
            catch ( Exception e )
            {
                throw new ControllerException( string.Format( "Error occured during controller action registration: {0}", e.Message ), e );
            }
        }

        #endregion
    }
}
