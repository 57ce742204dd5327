using System;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using System.Web.Security;
using System.Web.UI;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Logging;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Binding;
using Selvadex.Core.UI.Mvvm.Web.Factories;
using Selvadex.Core.UI.Mvvm.Web.State;
using Selvadex.Core.Logging;

namespace Selvadex.Core.UI.Mvvm.Web
{
	public abstract class PageView : Page, IPageView
	{
		public const string PAGE_NAVIGATION_SESSION_KEY = "__PageNavigationHistory__";

		private readonly bool isLocalSessionProtected;
		private readonly PageHistory pageHistory;
		private PageControllerContext context;
		private IPageController pageController;
		private IViewModel viewModel;

		private static readonly object log;

		protected abstract IViewModel CreateViewModel();

		public event EventHandler PostDataLoad;

		/// <summary>
		/// Initializes a new instance of the <see cref="PageView" /> class.
		/// </summary>
		protected PageView()
		{
			pageHistory = new PageHistory(this, 15);
			SaveToHistoryAllowed = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PageView" /> class.
		/// </summary>
		/// <param name="historySize">Size of the history.</param>
		/// <param name="isLocalSessionProtected">if set to <c>true</c> [is local session protected].</param>
		protected PageView(int historySize, bool isLocalSessionProtected = false)
		{
			this.isLocalSessionProtected = isLocalSessionProtected;
			pageHistory = new PageHistory(this, historySize);
			SaveToHistoryAllowed = true;
		}

		public IViewModel ViewModel
		{
			get { return viewModel; }
		}

		IPageControllerContext IPageView.Context
		{
			get { return context; }
		}

		#region Implementation of IPageView

		bool IPageView.IsPostBack
		{
			get { return IsPostBack; }
		}

		bool IPageView.IsValid
		{
			get { return IsValid; }
		}

		#endregion

		#region Implementation of IMVPView

		public PageHistory PageHistory
		{
			get { return pageHistory; }
		}

		/// <summary>
		/// Gets or sets the current history item.
		/// </summary>
		/// <value>
		/// The current history item.
		/// </value>
		public HistoryItem CurrentHistoryItem
		{
			get { return (HistoryItem)Session[PAGE_NAVIGATION_SESSION_KEY]; }
			set
			{
				if (value == null)
					Session.Remove(PAGE_NAVIGATION_SESSION_KEY);
				else
					Session[PAGE_NAVIGATION_SESSION_KEY] = value;
			}
		}

		public bool SaveToHistoryAllowed { get; set; }

		#endregion

		public HttpLocalSessionState LocalSession { get { return localSession; } }

		public static IPageView CreateView(string url)
		{
			var page = (PageView)BuildManager.CreateInstanceFromVirtualPath(url, typeof(PageView));
			page.ViewUrl = url.TrimStart('~');
			return page;
		}

		#region ProcessRequest and helper methods

		[Log(Level = LogLevel.Info)]
		public override void ProcessRequest([FormatterLog(typeof(HttpContextRequestLogFormatter))] HttpContext httpContext)
		{
			if (IsSessionTimedOut())
			{
				FormsAuthentication.SignOut();
				FormsAuthentication.RedirectToLoginPage();
				return;
			}

			try
			{
				ViewUrl = httpContext.Request.FilePath;

				// create local session
				localSession = new HttpLocalSessionState(this, isLocalSessionProtected);

				// create real AbstractPageContext
				context = new PageControllerContext(httpContext, this);

				// If PreviousPage is null it means that this is the first view in Server.Transfer chain
				if (PreviousPage == null)
				{
					pageController = PageControllerFactory.Factory.GetPageController(httpContext.Request.FilePath);

					// Cannot find a PageController instance that should handle the current request
					if (pageController == null)
						throw new Exceptions.ControllerFactoryException(String.Format("PageController for '{0}' URL not found.", httpContext.Request.FilePath));

					((PageController)pageController).Initialize(context);
					viewModel = CreateViewModel();

					((IViewModelInternal)ViewModel).RegisterCommands(ActionRecorder.CreateControllerProxy(pageController));
				}
				// If PreviousPage is not null it means that this view is the target of Server.Transfer and we can reuse controller from previous request.
				else
				{
					// It.s cheating, but it works. :-)
					// Store a reference to the PageController instance from PreviousPage and preserve reuse the controller in Server.Transfered page.
					pageController = ((PageView)PreviousPage).PageController;
					viewModel = CreateViewModel();
				}

				base.ProcessRequest(httpContext);

				// This needs to be here, because after the this.Form is serialized, and saved into ViewState,
				// the values from the post are lost. The only traces left are the ValidationControls' errors.
				// Serialization must occur just before the Render is called to capture all the modified values in the model bindings.
				((PageViewModel)ViewModel).GetStateObject().SaveState(ViewModel, context);

				if (SaveToHistoryAllowed && viewModel.IsInHistoryIncluded)
					pageHistory.PutHistoryItem(((IViewModelInternal)viewModel).SaveHistoryState());
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		#endregion

		#region Protected functions for overriding

		protected virtual bool IsSessionTimedOut()
		{
			return false;
		}

		protected virtual void BindProperties()
		{
		}

		protected virtual void BindCommands()
		{
		}

		/// <summary>
		/// Initializes the view model with the data issued with the HTTP request (form values, query string values, etc.)
		/// </summary>
		protected virtual void LoadModelPostData()
		{
		}

		#endregion

		#region Helper functions and methods

		/// <summary>
		/// Process History navigation.
		/// </summary>
		protected void ProcessHistoryNavigation()
		{
			try
			{
				((IViewModelInternal)viewModel).LoadHistoryState(CurrentHistoryItem);
			}
			finally
			{
				CurrentHistoryItem = null;
			}
		}

		[Log(LoggingStages = MethodBoundaryStage.Vars)]
		void IPageView.TransferTo()
		{
			HttpContext.Current.RewritePath(ViewUrl);
			Server.Transfer(this, true);
		}

		#endregion

		#region Event handling

		/// <summary>
		/// Loads the state of the view.
		/// </summary>
		/// <param name="savedState">State of the saved.</param>
		protected override void LoadViewState(object savedState)
		{
			// Loads the state of the view controls into the this.Form controls
			base.LoadViewState(savedState);
			LocalSession.VerifyPrivateSession();
			viewModel = ((PageViewModel)ViewModel).GetStateObject().LoadFromViewState(ViewModel, this);
		}

		/// <summary>
		/// Gets any saved view-state information for the page.
		/// </summary>
		/// <returns>The view state, or <see langword="null"/>.</returns>
		protected override object SaveViewState()
		{
			((PageViewModel)ViewModel).GetStateObject().SaveToViewState(ViewModel, this);
			return base.SaveViewState();
		}

		/// <summary>
		/// Processes a postback event that occurs when a form is submitted.
		/// </summary>
		/// <param name="sourceControl">The source control.</param>
		/// <param name="eventArgument">The event parameters.</param>
		protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument)
		{
			LoadModelPostData();
			OnPostDataLoad(new EventArgs());

			// Processes a postback event that occurs when a form is submitted.
			base.RaisePostBackEvent(sourceControl, eventArgument);
		}

		/// <summary>
		/// Raises the <see cref="E:PreInit" /> event.
		/// </summary>
		/// <param name="e">The <see cref="T:System.EventArgs" /> object that contains the event data.</param>
		protected override void OnPreInit(EventArgs e)
		{
			LocalSession.Initialize();
			base.OnPreInit(e);
		}

		/// <summary>
		/// Raises the <see cref="E:Init" /> event.
		/// </summary>
		/// <param name="e">The <see cref="T:System.EventArgs" /> object that contains the event data.</param>
		protected override void OnInit(EventArgs e)
		{
			viewModel = ((PageViewModel)ViewModel).GetStateObject().LoadState(ViewModel, context);

			if (CurrentHistoryItem == null)
				((IViewModelInternal)ViewModel).Initialize();
			else
				ProcessHistoryNavigation();

			BindProperties();

			// If PreviousPage is null it means that this is the first view in Server.Transfer chain and should bound commands.
			if (PreviousPage == null)
				BindCommands();
			// We are after Server.Transfer, page has changed, but form action needs to be corrected.
			else
				Form.Action = Request.FilePath;

			// Raises the Init event
			base.OnInit(e);
		}

		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">The <see cref="T:System.EventArgs" /> object that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			if (!IsPostBack)
				LocalSession.VerifyPrivateSession();

			// Raises the Load event
			base.OnLoad(e);
		}

		protected void OnPostDataLoad(EventArgs e)
		{
			if (PostDataLoad != null)
				PostDataLoad(this, e);
		}

		/// <summary>
		/// Called when an unhandled exception propagates while processing the request.
		/// </summary>
		/// <param name="e">Unhandled exception.</param>
		protected virtual void HandleException(Exception e)
		{
			if (LoggingService.Service.IsErrorEnabled(log))
				LoggingService.Service.Error(log, "Unhandled error occured:", e);

			if (PageController == null)
				throw e;

			var errorActionResult = PageController.Error(e);
			if (errorActionResult != null)
				errorActionResult.ExecuteResult(PageController);
		}

		#endregion

		#region State members and properties

		protected internal IPageController PageController
		{
			get { return pageController; }
		}

		protected string ViewUrl { get; private set; }

		#endregion

		#region Local session code

		private HttpLocalSessionState localSession;

		/// <summary>
		/// Gets the specified view state item.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		internal object GetViewStateItem(string key)
		{
			return ViewState[key];
		}

		/// <summary>
		/// Stores the view state item.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		internal void StoreViewStateItem(string key, object value)
		{
			ViewState[key] = value;
		}

		#endregion

		static PageView()
		{
			log = LoggingService.Service.CreateLogger(typeof(PageView));
		}
	}

	public abstract class PageView<TViewModel> : PageView, IPageView<TViewModel>
		where TViewModel : IViewModel
	{
		public new TViewModel ViewModel
		{
			get { return (TViewModel)base.ViewModel; }
		}

		protected PageView()
		{
		}

		#region Implementation of IPageView

		bool IPageView.IsPostBack
		{
			get { return IsPostBack; }
		}

		bool IPageView.IsValid
		{
			get { return IsValid; }
		}

		#endregion
	}
}
