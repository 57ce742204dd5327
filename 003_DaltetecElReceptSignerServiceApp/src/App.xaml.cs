/*
 * Starts and stops the application. On startup it installs the log4net-backed logging service,
 * configures logging, and then builds the client initializer with the command-line arguments. On
 * exit it hands shutdown to that initializer.
 */
using System.Windows;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Log4Net;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Signer.ServiceApp.Initialization;

namespace Daltetec.ElRecept.Signer.ServiceApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Member Variables

        private WpfClientInitializer initializer;

        #endregion

        #region Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // This is set before anything else runs because MainWindowModel creates its static
            // logger through LoggingService.Service, so the service must exist before that type is
            // first touched.
            LoggingService.Service = new Log4NetLoggingService(true);
            WpfClientInitializerBase.ConfigureLogging();
            initializer = new WpfClientInitializer();
            initializer.Init(e.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // Relies on OnStartup having assigned initializer.
            initializer.Exit();
        }

        #endregion
    }
}
