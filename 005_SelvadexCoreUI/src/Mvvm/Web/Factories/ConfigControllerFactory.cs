/*
 * Chooses the page controller factory at runtime from the application setting
 * PageControllerFactory. It builds that factory once in the constructor and passes both
 * IPageControllerFactory calls to it unchanged.
 */
using System;
using System.Reflection;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Properties;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
	public class ConfigControllerFactory : IPageControllerFactory
	{
		/// <summary>Inner controller factory.</summary>
		private readonly IPageControllerFactory innerFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigControllerFactory"/> class from application configuration.
		/// </summary>
        /// <exception cref="ControllerException">An unexpected exception ocurred.</exception>
		public ConfigControllerFactory()
		{
			// The setting is trimmed before the lookup. Because throwOnError is false, a name that
			// does not resolve gives null instead of an exception, and the next check turns that
			// into a ControllerException.
			Type innerFactoryType = Type.GetType(Settings.Default.PageControllerFactory.Trim(), false);
			if (innerFactoryType == null)
			{
				throw new ControllerException(
                    string.Format("Unknown PageControllerFactory type: {0}", Settings.Default.PageControllerFactory));
			}
			// Creates the type through reflection with no constructor arguments. A type that does
			// not implement IPageControllerFactory makes the cast throw here, not at the first
			// request.
			innerFactory = (IPageControllerFactory)innerFactoryType.InvokeMember(string.Empty,
                BindingFlags.CreateInstance, null, null, null);
		}

		/// <inheritdoc/>
		public IPageController GetPageController(string url)
		{
			return innerFactory.GetPageController(url);
		}

        /// <inheritdoc/>
        public string ResolveActionUrl(Type pageControllerType, string actionName)
		{
			return innerFactory.ResolveActionUrl(pageControllerType, actionName);
		}
	}
}
