using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    /// Navigates to a view
    /// </summary>
    public class ViewResult : ActionResult
    {
        private readonly IPageView view;

        #region Constructors

        /// <summary>
        /// Initializes a new instance with given <see cref="IPageView"/>
        /// </summary>
        /// <param name="view">Page view instance</param>
        [Assert]
        public ViewResult( IPageView view )
        {
            this.view = view;
        }

        #endregion

        #region View properties

        /// <summary>
        /// View property
        /// </summary>
        public IPageView View
        {
            [DebuggerStepThrough]
            get
            {
                return view;
            }
        }

        #endregion

        #region Overrides of ActionResult

        /// <summary>
        /// Executes the result.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        [Log]
        [Assert]
        public override void ExecuteResult( IInputController inputController )
        {
            // perform transfer to the view
            if(view != inputController.Context.CurrentView)
            {
                view.TransferTo();
            }
        }

        #endregion
    }
}
