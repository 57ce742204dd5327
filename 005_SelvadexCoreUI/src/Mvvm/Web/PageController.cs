/*
 * Base class for web page controllers. It reaches the request, the response and the current page
 * view through its context. It offers helpers that build action results: views, raw or JSON
 * content, file downloads, streaming, redirects and a back step. Its state helpers pass straight
 * through to the context. Views and view URLs come from the globally assigned
 * PageViewFactory.Factory, so that factory must be set before any helper that uses it runs.
 * ValidateAction lets an action run only if it is not marked as needing a valid page, or if the
 * current page reports IsValid.
 */
using System;
using System.IO;
using System.Reflection;
using Selvadex.Core.UI.Mvvm.Web.Actions;
using System.Collections.Specialized;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Factories;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web
{
	public abstract class PageController : InputController, IPageController
	{
		#region Constructors and Destructors

		protected PageController()
		{
		}

		protected PageController(IPageControllerContext context)
			: base(context)
		{
		}

		#endregion Constructors and Destructors

		#region Public Properties

		/// <summary>
		/// Hides the base Context with a typed view of it; the cast throws if the controller was
		/// given a context that does not implement IPageControllerContext.
		/// </summary>
		public new IPageControllerContext Context
		{
			get { return (IPageControllerContext)base.Context; }
		}

		protected HttpRequest Request
		{
			get { return Context.HttpContext.Request; }
		}

		protected HttpResponse Response
		{
			get { return Context.HttpContext.Response; }
		}

		#endregion Public Properties

		#region Protected Methods

		/// <summary>
		/// The default result shows the current page view again.
		/// </summary>
		protected override ActionResult CreateDefaultActionResult()
		{
			return View();
		}

		protected override Boolean ValidateAction(MethodInfo action, Object sender, Object args)
		{
			MethodInfo targetAction = action;

			// When the action was resolved through an interface, the attribute sits on the class's
			// implementing method. The interface map finds that method: the index of the interface
			// method in InterfaceMethods picks the matching entry in TargetMethods.
			if (action.DeclaringType.IsInterface)
			{
				InterfaceMapping interfaceMapping = this.GetType().GetInterfaceMap(action.DeclaringType);
				var actionIndex = Array.IndexOf(interfaceMapping.InterfaceMethods, action);
				targetAction = interfaceMapping.TargetMethods[actionIndex];
			}

			var validationAttribute = PageValidRequiredAttribute.GetAttribute(targetAction);

			// An action with no attribute has no validation requirement, so it is allowed.
			if (validationAttribute == null)
			{
				return true;
			}

			// With the attribute, the action runs if ValidRequired is false or the page is valid.
			// For example, ValidRequired true with IsValid false yields false.
			return !validationAttribute.ValidRequired || ((IPageView)Context.CurrentView).IsValid;
		}

		protected ViewResult View()
		{
			return new ViewResult((IPageView)Context.CurrentView);
		}

		/// <summary>
		/// The URL and interface-type overloads ask the factory for a new page view instead of
		/// reusing the current one.
		/// </summary>
		protected ViewResult View(string url)
		{
			var pageView = PageViewFactory.Factory.CreateView(url);
			return new ViewResult(pageView);
		}

		protected ViewResult View(Type viewInterfaceType)
		{
			var pageView = PageViewFactory.Factory.CreateView(viewInterfaceType);
			return new ViewResult(pageView);
		}

		/// <summary>
		/// Casts the factory's view to TPageView, so a URL that maps to another view type throws
		/// InvalidCastException.
		/// </summary>
		protected ViewResult<TPageView> View<TPageView>(String url) where TPageView : IPageView
		{
			var pageView = PageViewFactory.Factory.CreateView(url);
			return new ViewResult<TPageView>((TPageView)pageView);
		}

		protected ViewResult<TPageView> View<TPageView>() where TPageView : IPageView
		{
			var pageView = PageViewFactory.Factory.CreateView<TPageView>();
			return new ViewResult<TPageView>(pageView);
		}

		protected ContentResult Content(String content)
		{
			return new ContentResult() { Content = content };
		}

		/// <summary>
		/// Same as Content, but with the JSON media type; the caller supplies text that is already
		/// JSON.
		/// </summary>
		protected ContentResult Json(String content)
		{
			return new ContentResult() { Content = content, ContentType = "application/json" };
		}

		/// <summary>
		/// contentType may be omitted here, while the stream overload takes it as a required
		/// argument.
		/// </summary>
		protected FileContentResult File(byte[] content, String fileDownloadName, String contentType = null)
		{
			return new FileContentResult() { Content = content, ContentType = contentType, FileDownloadName = fileDownloadName };
		}

		protected FileStreamResult File(Stream stream, String fileDownloadName, String contentType)
		{
			return new FileStreamResult() { Stream = stream, ContentType = contentType, FileDownloadName = fileDownloadName };
		}

		protected StreamingResult Streaming(String fileDownloadName, String contentType)
		{
			return new StreamingResult() { ContentType = contentType, FileDownloadName = fileDownloadName };
		}

		protected RedirectResult Redirect(String url)
		{
			return new RedirectResult(url);
		}

		protected RedirectResult Redirect(Type viewType)
		{
			var viewUrl = PageViewFactory.Factory.GetViewUrl(viewType);
			return new RedirectResult(viewUrl);
		}

		/// <summary>
		/// Resolves the view type's URL through the factory, then hands the query strings to the
		/// redirect result.
		/// </summary>
		protected RedirectResult Redirect(Type viewType, NameValueCollection queryStrings)
		{
			var viewUrl = PageViewFactory.Factory.GetViewUrl(viewType);
			return new RedirectResult(viewUrl, queryStrings);
		}

		protected RedirectResult Redirect<TView>() where TView : IPageView
		{
			var viewUrl = PageViewFactory.Factory.GetViewUrl<TView>();
			return new RedirectResult(viewUrl);
		}

		/// <summary>
		/// Uses the Type-based GetViewUrl, unlike Redirect&lt;TView&gt;() above, which uses the
		/// generic one.
		/// </summary>
		protected RedirectResult Redirect<TView>(NameValueCollection queryStrings) where TView : IPageView
		{
			var viewUrl = PageViewFactory.Factory.GetViewUrl(typeof(TView));
			return new RedirectResult(viewUrl, queryStrings);
		}

		protected BackResult Back()
		{
			return new BackResult();
		}

		/// <summary>
		/// These state helpers only forward to the context, so missing-key and null-value behaviour
		/// is whatever the context implements.
		/// </summary>
		protected T GetViewStateItem<T>(String key)
		{
			return Context.GetViewStateItem<T>(key);
		}

		protected void StoreViewStateItem(String key, Object value)
		{
			Context.StoreViewStateItem(key, value);
		}

		protected T GetSessionStateItem<T>(String key)
		{
			return Context.GetSessionStateItem<T>(key);
		}

		protected void StoreSessionStateItem(String key, Object value)
		{
			Context.StoreSessionStateItem(key, value);
		}

		#endregion Protected Methods
	}
}
