/*
 * Holds a process-wide IPageViewFactory in a static field. The getter throws until the setter has
 * been called, so startup code must assign it first.
 */
using System;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
    public class PageViewFactory
    {
        private static IPageViewFactory factory;

        /// <value>Gets the <see cref="IPageViewFactory"/> instance.</value>
        /// <exception cref="NullReferenceException">Instance is not set.</exception>
        public static IPageViewFactory Factory
        {
            get
            {
                if (factory == null) throw new NullReferenceException(@"PageViewFactory instance not set.");
                return factory;
            }
            set { factory = value; }
        }
    }
}
