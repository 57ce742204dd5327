using System;
using System.Reflection;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Exceptions;

namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Represent a base class for all controllers.
    /// </summary>
    public abstract class InputController : IInputController
    {
        #region Fields
        private static readonly object log = LoggingService.Service.CreateLogger(typeof (InputController));

        private IControllerContext context;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="InputController"/> class.
        /// </summary>
        protected InputController()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputController"/> class.
        /// </summary>
        protected InputController(IControllerContext context)
        {
            this.context = context;
        }
        #endregion

        #region Interface properties
        /// <summary>
        /// Gets the context of the controller.
        /// </summary>
        public IControllerContext Context
        {
            get
            {
                if (context == null)
                    throw new ControllerException(String.Format("{0} not initialized.", GetType().FullName));
                return context;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated menu item should be visible or not.
        /// </summary>
        public virtual bool IsMenuItemVisible
        {
            get { return false; }
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Executes the action with the specified name.
        /// </summary>
        [Log]
        public virtual void ExecuteAction(string actionName, object sender, object args)
        {
            ExecuteAction(GetActionMethod(actionName), sender, args);
        }

        /// <summary>
        /// Executes the specified action.
        /// </summary>
        [Log]
        public virtual void ExecuteAction(MethodInfo action, object sender, object args)
        {
            try
            {
                if (!ValidateAction(action, sender, args))
                    return;

                ActionResult result = new ActionInvoker(this, action).Invoke(sender, args);
                if (result == null)
                    result = CreateDefaultActionResult();

                result.ExecuteResult(this);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (LoggingService.Service.IsErrorEnabled(log))
                    LoggingService.Service.Error(log, "Unhandled error occured:", e);

                ActionResult result = Error(e);
                if (result != null)
                    result.ExecuteResult(this);
            }
        }
        #endregion

        #region Class methods
        /// <summary>
        /// Executes the action with the specified name.
        /// </summary>
        public void ExecuteAction(string actionName)
        {
            ExecuteAction(actionName, null, null);
        }

        /// <summary>
        /// Executes the specified action.
        /// </summary>
        public void ExecuteAction(MethodInfo action)
        {
            ExecuteAction(action, null, null);
        }

        /// <summary>
        /// Processes an unhandled controller error.
        /// </summary>
        public virtual ActionResult Error(Exception e)
        {
            throw e;
        }

        /// <summary>
        /// Initializes the controller with the specified context.
        /// </summary>
        protected internal virtual void Initialize(IControllerContext _context)
        {
            context = _context;
        }

        /// <summary>
        /// Disposes (releases) all resources used by the controller.
        /// </summary>
        protected internal virtual void Dispose()
        {
            context = null;
        }

        /// <summary>
        /// Returns the default action result.
        /// </summary>
        /// <returns>
        /// Default action result.
        /// </returns>
        protected abstract ActionResult CreateDefaultActionResult();

        /// <summary>
        /// Validate the action before call.
        /// </summary>
        /// <returns>
        /// True if the action validation successfull, otherwize false.
        /// </returns>
        protected virtual bool ValidateAction(MethodInfo action, object sender, object args)
        {
            return true;
        }

        /// <summary>
        /// Gets the type information of the action method with the specified name.
        /// </summary>
        private MethodInfo GetActionMethod(string actionName)
        {
            MethodInfo method =
                GetType().GetMethod(actionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                throw new ControllerException(String.Format("Action '{0}' not found.", actionName));

            return method;
        }
        #endregion
    }
}
