/*
 * Resolves page controllers by looking first for a Dummy-prefixed variant of the name the URL
 * implies, then for the regular name. Unlike the base factory, it throws when neither is found.
 */
using System;
using System.IO;
using System.Linq;
using Selvadex.Core.UI.Mvvm.Exceptions;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
    public class DummyControllerFactory : DefaultControllerFactory
    {
        public override IPageController GetPageController(string url)
        {
            IPageController pageController = CreateController(GetDefaultControllerName(url), false);
            if (pageController == null)
            {
                // Calling base.GetDefaultControllerName skips the override, so this retry looks up
                // the regular name, e.g. ListPageController after DummyListPageController.
                pageController = CreateController(base.GetDefaultControllerName(url), false);
            }
            if (pageController == null)
            {
                throw new ControllerFactoryException(String.Format("PageController for '{0}' URL not found.", url));
            }

            return pageController;
        }

        protected override String GetDefaultControllerName(string url)
        {
            // Default controller name is formed from url
            String[] urls = url.Split('/');
            int len = urls.Length;
            String pageName = Path.GetFileNameWithoutExtension(urls[len - 1]);
            // "/Orders/EditPage.aspx" yields DummyEditPageController, while "/Orders/List.aspx"
            // yields DummyListPageController.
            if (pageName.EndsWith("Page"))
            {
                return System.String.Format("Dummy{0}Controller", pageName);
            }

            return String.Format("Dummy{0}PageController", pageName);
        }
    }
}
