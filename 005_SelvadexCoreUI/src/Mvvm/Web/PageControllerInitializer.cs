/*
 * Sets up the web MVVM layer for the application. Initialize creates the PageControllerInitializer
 * for the controllers assembly, installs the global controller and view factories, and gives the
 * instance a new ViewModelStateManager. StateManager is null until Initialize has run.
 */
using System.Reflection;
using Selvadex.Core.UI.Mvvm.Web.Factories;
using Selvadex.Core.UI.Mvvm.Web.State;

namespace Selvadex.Core.UI.Mvvm.Web
{
	public class PageControllerInitializer : MvvmInitializer
	{
		#region Fields

		private ViewModelStateManager stateManager;

		#endregion Fields

		#region Constructors and Destructors

		protected PageControllerInitializer(Assembly controllersAssembly)
			: base(new Assembly[] { controllersAssembly })
		{
		}

		#endregion Constructors and Destructors

		#region Public Properties

		public new static PageControllerInitializer Instance
		{
			get { return (PageControllerInitializer)MvvmInitializer.Instance; }
		}

		public ViewModelStateManager StateManager
		{
			get { return stateManager; }
		}

		#endregion Public Properties

		#region Public Methods

		public static void Initialize(Assembly controllersAssembly)
		{
			// This overload defaults to ConfigControllerFactory and SiteMapViewFactory.
			Initialize(controllersAssembly, new ConfigControllerFactory(), new SiteMapViewFactory());
		}

		public static void Initialize(Assembly controllersAssembly, IPageControllerFactory pageControllerFactory, IPageViewFactory pageViewFactory)
		{
			instance = new PageControllerInitializer(controllersAssembly);

			//Define Controller Factory
			PageControllerFactory.Factory = pageControllerFactory;

			//Define View Factory
			PageViewFactory.Factory = pageViewFactory;

			// Created last, so each Initialize call replaces any state manager from an earlier
			// call.
			Instance.stateManager = new ViewModelStateManager();
		}

		#endregion Public Methods
	}
}
