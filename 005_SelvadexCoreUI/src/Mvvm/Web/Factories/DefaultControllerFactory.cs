using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
	public class DefaultControllerFactory : IPageControllerFactory
    {
        /// <summary>
        /// Provides the page controller for a specified URL.
        /// </summary>
        /// <param name="url">The URL within the application to be handled by the page controller class.</param>
        /// <returns>The page controller that implements the <see cref="IPageController"/> interface.</returns>
        [Log]
        public virtual IPageController GetPageController(string url)
		{
            return CreateController(GetDefaultControllerName(url), false);
		}

        /// <summary>
        /// Resolves the action url from page controller type and action name.
        /// </summary>
        /// <param name="pageControllerType">Type of the page controller.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <returns>The action URL.</returns>
        [Log]
        public virtual string ResolveActionUrl(Type pageControllerType, string actionName)
        {
            return String.Format("/{0}/{1}.action", pageControllerType.Name.Replace("Controller", ""), actionName);
        }

        protected virtual String GetDefaultControllerName(string url)
        {
            // Default controller name is formed from url
            String[] urls = url.Split('/');
            int len = urls.Length;
            String pageName = Path.GetFileNameWithoutExtension(urls[len - 1]);
            if (pageName.EndsWith("Page"))
            {
                return System.String.Format("{0}Controller", pageName);
            }

            return String.Format("{0}PageController", pageName);
        }

        protected virtual IPageController CreateController(String controllerName, bool fullName)
        {
            Type controllerType = GetControllerType(controllerName, fullName);
            if (controllerType == null)
            {
				return null;
            }

			// Try to find controller in assembly
			return (IPageController) controllerType.InvokeMember(string.Empty,
				BindingFlags.CreateInstance, null, null, null);
		}

        protected virtual Type GetControllerType(String controllerName, bool fullName)
        {
            if (fullName)
            {
                return MvvmInitializer.Instance.GetControllerType(controllerName);
            }
            return MvvmInitializer.Instance.ControllersTypes.FirstOrDefault(arg => (arg.Name.ToUpper() == controllerName.ToUpper()));
        }
	}
}
