/*
 * Holds a process-wide IPageControllerFactory reached through Factory, which must be assigned
 * before it is first read.
 */
using System;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
	public static class PageControllerFactory
	{
		private static IPageControllerFactory factory;

        /// <value>Gets the <see cref="IPageControllerFactory"/> instance.</value>
        /// <exception cref="NullReferenceException">Instance is not set.</exception>
		public static IPageControllerFactory Factory
		{
			get
			{
				if (factory == null) throw new NullReferenceException(@"PageControllerFactory instance not set.");
				return factory;
			}
			set { factory = value; }
		}

        /// <summary>
        /// Lets callers name the controller as a type argument. The current factory decides the URL
        /// format.
        /// </summary>
        public static string ResolveActionUrl<TPageController>(string actionName)
        {
            return Factory.ResolveActionUrl(typeof(TPageController), actionName);
        }
	}
}
