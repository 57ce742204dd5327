using System;
using System.Web;
using System.Web.UI;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Mvvm.Web.SiteMap;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
    public class SiteMapControllerFactory : DefaultControllerFactory
	{
        /// <summary>
        /// Provides the page controller for a specified URL.
        /// </summary>
        /// <param name="url">The URL within the application to be handled by the page controller class.</param>
        /// <returns>The page controller that implements the <see cref="IPageController"/> interface.</returns>
        public override IPageController GetPageController(string url)
        {
            SiteMapNode node = FindNode(url);
            if (node == null)
            {
                return base.GetPageController(url);
            }
            String typeName = (String) node["pageController"];
            if (String.IsNullOrEmpty(typeName))
            {
                return base.GetPageController(url);
            }

            IPageController pageController = CreateController(typeName, true);
            if (pageController == null)
            {
                throw new ControllerFactoryException(String.Format("PageController for '{0}' URL not found.", url));
            }
            else return pageController;
        }

        /// <summary>
        /// Resolves the action url from page controller type and action name.
        /// </summary>
        /// <param name="pageControllerType">Type of the page controller.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <returns>The action URL.</returns>
        public override string ResolveActionUrl(Type pageControllerType, string actionName)
        {
            SiteMapNode node = FindNode(pageControllerType);
            if (node == null)
            {
                return base.ResolveActionUrl(pageControllerType, actionName);
            }
            
            // Remove extension from URL
            string url = node.Url;
            int index = node.Url.LastIndexOf('.');
            if (index >= 0)
            {
                url = url.Remove(index);
            }
            url = url.TrimStart('/');
            return String.Format("/{0}/{1}.action", url, actionName);
        }

        protected virtual SiteMapProvider SiteMapProvider
        {
            get
            {
                return System.Web.SiteMap.Provider;
            }
        }

        protected SiteMapNode FindNode(string url)
		{
            return SiteMapProvider.FindSiteMapNode(url);
		}

        protected SiteMapNode FindNode(Type pageControllerType)
        {
            return FindNode(SiteMapProvider.RootNode, pageControllerType);
        }

        protected SiteMapNode FindNode(SiteMapNode node, Type pageControllerType)
        {
            if (node == null) return null;
            if (node["pageController"] == pageControllerType.FullName) return node;
            if (node.HasChildNodes)
            {
                foreach (SiteMapNode childNode in node.ChildNodes)
                {
                    SiteMapNode result = FindNode(childNode, pageControllerType);
                    if (result != null) return result;
                }
            }
            return null;
        }
	}
}
