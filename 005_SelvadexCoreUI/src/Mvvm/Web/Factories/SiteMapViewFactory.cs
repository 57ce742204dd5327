/*
 * Maps view types to page URLs by scanning the site map once, then creates page views from those
 * URLs. On first use, EnsureViews fills a dictionary keyed by type full name. Each node that has a
 * URL and is not marked ignoredByViewFactory is compiled into a page instance. That page's class,
 * and every interface it implements that derives from IPageView, then point to the node's URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Compilation;
using System.Reflection;
using System.Web.UI.HtmlControls;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Exceptions;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
	public class SiteMapViewFactory : IPageViewFactory
	{
		private static readonly object log = LoggingService.Service.CreateLogger(typeof(SiteMapViewFactory));
		/// <summary>
		/// The lock is static and shared by all instances, while views is per instance; it
		/// serialises first loads.
		/// </summary>
		private static readonly object viewsLock = new Object();
		/// <summary>
		/// Keys of dictionary contains name of view type (view type may be class or interface) and values of dictionary contains Url to view.
		/// </summary>
		protected IDictionary<string, string> views;

		public string GetViewUrl(Type viewType)
		{
			EnsureViews();

			string viewUrl;
			// An unknown type throws KeyNotFoundException rather than returning null.
			if (views.TryGetValue(viewType.FullName, out viewUrl))
				return viewUrl;

			throw new System.Collections.Generic.KeyNotFoundException(string.Format("View not found for type {0}.", viewType.FullName));
		}

		public string GetViewUrl<TViewInterface>()
		{
			return GetViewUrl(typeof(TViewInterface));
		}

		public IPageView CreateView(String url)
		{
			return PageView.CreateView(url);
		}

		public IPageView CreateView(Type viewType)
		{
			return PageView.CreateView(GetViewUrl(viewType));
		}

		public TViewInterface CreateView<TViewInterface>()
		{
			return (TViewInterface)CreateView(typeof(TViewInterface));
		}

		/// <summary>
		/// Obtains site map provider for registering pages. Default implementation of this method returns site map provider defined in default web.config file.
		/// </summary>
		protected virtual SiteMapProvider SiteMapProvider
		{
			get
			{
				return System.Web.SiteMap.Provider;
			}
		}

		protected void EnsureViews()
		{
			// Check and load happen under the lock, so concurrent first calls load once. A failed
			// load leaves views null, and the next call retries.
			lock (viewsLock)
				if (views == null)
					LoadViews();
		}

		/// <summary>
		/// Lod all pages which can be created as view.
		/// </summary>
		[LogAttribute(LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.OnEntry | Selvadex.Core.Aspects.MethodBoundaryStage.OnException | Selvadex.Core.Aspects.MethodBoundaryStage.OnExit)]
		protected void LoadViews()
		{
			if (SiteMapProvider == null)
				throw new NullReferenceException("SiteMap provider not found.");
			if (SiteMapProvider.RootNode == null)
				throw new NullReferenceException("SiteMap RootNode not found.");

			try
			{
				views = new Dictionary<String, String>();

				int viewCount = 0;
				foreach (SiteMapNode pageNode in SiteMapProvider.RootNode.GetAllNodes())
				{
					if (!String.IsNullOrEmpty(pageNode.Url)
						&& pageNode["ignoredByViewFactory"] != "true")
					{
						// Instantiates the page only to learn its type. Pages that are not an
						// IPageView yield null and are skipped.
						IPageView instance = CreateViewInstance(pageNode.Url, typeof(Page));
						if (instance != null)
						{
							Type instanceType = instance.GetType();
							// First registration wins: a type already mapped by an earlier node
							// keeps that node's URL.
							if (!views.ContainsKey(instanceType.FullName))
								views.Add(instanceType.FullName, pageNode.Url);

							foreach (Type interfaceType in instanceType.FindInterfaces(
								delegate(Type m, Object criteria) { return IsViewInterface(m); }, null))
							{
								if (!views.ContainsKey(interfaceType.FullName))
									views.Add(interfaceType.FullName, pageNode.Url);
							}
							viewCount++;
						}
					}
				}

				if (LoggingService.Service.IsDebugEnabled(log))
					LoggingService.Service.Debug(log, String.Format("{0} views registered.", viewCount));
			}
			catch (Exception ex)
			{
				// Resets views so a partly filled dictionary is never used.
				views = null;
				throw new ControllerFactoryException("Loading views from SiteMap failed.", ex);
			}
		}

		protected virtual IPageView CreateViewInstance(String url, Type viewType)
		{
			// Strips the query string so only the virtual path reaches BuildManager; for example,
			// ~/Edit.aspx?id=1 becomes ~/Edit.aspx.
			int pos = url.IndexOf("?");
			if (pos >= 0)
				url = url.Substring(0, pos);

			return BuildManager.CreateInstanceFromVirtualPath(url, viewType) as IPageView;
		}

		/// <summary>
		/// True for interfaces deriving from IPageView, excluding IPageView itself and any
		/// constructed IPageView&lt;T&gt;, so only specific view interfaces become keys.
		/// </summary>
		protected bool IsViewInterface(Type interfaceType)
		{
			Type viewInterfaceType = typeof(IPageView);

			return viewInterfaceType.IsAssignableFrom(interfaceType)
				&& viewInterfaceType != interfaceType
				&& (!interfaceType.IsGenericType || interfaceType.GetGenericTypeDefinition() != typeof(IPageView<>));
		}
	}
}
