/*
 * Starts the signer client by loading stored options and applying the saved language as the
 * default culture. It lets the user switch and persist the language, and moves log4net file logs
 * into the application's Log folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using Selvadex.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Business.Signer
{
	public class WpfClientInitializerBase
	{
		public Options Options { get; private set; }

		public virtual void Init( string[] args )
		{
			// Init must run before ChangeLanguage, which reads Options.
			Options = Options.LoadOptions();

			// An empty or absent Language keeps the system cultures; an unknown name throws from
			// Init.
			if( false == string.IsNullOrEmpty( Options.Language ) )
			{
				CultureInfo.DefaultThreadCurrentCulture = new CultureInfo( Options.Language );
				CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo( Options.Language );
			}
		}

		[Log]
		public virtual void ChangeLanguage( string lang )
		{
			// An unknown culture name throws here, before the option is changed or saved.
			CultureInfo.DefaultThreadCurrentCulture = new CultureInfo( lang );
			CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo( lang );
			Options.Language = lang;
			Options.SaveOptions();
		}

		public static void ConfigureLogging()
		{
			foreach( FileAppender appender in LogManager.GetRepository().GetAppenders().OfType<FileAppender>() )
			{
				// Only the file name is kept, so logs\x.log becomes <base>\Log\x.log, and
				// ActivateOptions reopens the appender at the new path.
				appender.File = Path.Combine( GetLocalLogPath(), Path.GetFileName( appender.File ) );
				appender.ActivateOptions();
			}
		}

		public static string GetLocalLogPath()
		{
			return Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Log" );
		}
	}
}
