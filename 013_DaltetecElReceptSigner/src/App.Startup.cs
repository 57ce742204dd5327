/*
 * At startup, installs a log4net-backed logging service and configures logging, then creates the
 * client initializer and passes it the command-line arguments.
 */
using System.Windows;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Signer.Initialization;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs args)
		{
			base.OnStartup(args);
			Selvadex.Core.Logging.LoggingService.Service = new Selvadex.Core.Logging.Log4Net.Log4NetLoggingService(configureLogging: true);
			WpfClientInitializerBase.ConfigureLogging();
			clientInitializer = new WpfClientInitializer();
			// clientInitializer must be assigned here, because OnExit and the language menu
			// handlers call it.
			clientInitializer.Init(args.Args);
		}
	}
}
