/*
 * Sets up the WPF client. Init records the instance as the static Current, runs the base
 * initialisation with the command-line arguments, and then initialises the MVVM framework with the
 * assemblies holding the controllers and the views.
 */
using System;
using System.Globalization;
using Selvadex.Core.UI.Mvvm;
using Selvadex.Core.UI.Mvvm.Wpf;
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Business.Signer;
using System.Reflection;
using Daltetec.ElRecept.Signer.ServiceApp.Controllers;
using Daltetec.ElRecept.Signer.ServiceApp.Views;
using System.Windows.Controls;

namespace Daltetec.ElRecept.Signer.ServiceApp.Initialization
{
	public class WpfClientInitializer : WpfClientInitializerBase
	{
		private static WpfClientInitializer currentInstance;

		public virtual Version Version
		{
			get
			{
				// GetCallingAssembly reports the assembly of whatever code reads this property,
				// which need not be this assembly.
				return Assembly.GetCallingAssembly().GetName().Version;
			}
		}

		public static WpfClientInitializer Current
		{
			get
			{
				return currentInstance;
			}
		}

		#region Methods

		[Log(LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.All)]
		public override void Init(string[] args)
		{
			// Current is assigned first, so it is already non-null while base.Init and
			// WpfInitializer run.
			currentInstance = this;

			base.Init(args);

			WpfInitializer.Initialize(typeof(MainWindowController).Assembly, typeof(IMainView).Assembly);
		}

		[Log]
		public virtual void Exit()
		{
		}


        /// <summary>
        /// Walks the menu tree recursively and re-reads each Header binding from its source. Items
        /// without a Header binding and children that are not MenuItems are skipped.
        /// </summary>
        protected void UpdateMenuITemHeader(MenuItem menuItem)
        {            
            menuItem.GetBindingExpression(MenuItem.HeaderProperty)?.UpdateTarget();
            
            foreach (Object item in menuItem.Items)
            {
                if (item is MenuItem menuItemInt)
                {
                    UpdateMenuITemHeader(menuItemInt);
                }
            }
        }

        #endregion
    }
}
