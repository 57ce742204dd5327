using System;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;

namespace Daltetec.ElRecept.Business.Signer
{
	public class WpfClientInitializerBase
	{
		public Options Options { get; private set; }

		public virtual void Init( string[] args )
		{
			Options = Options.LoadOptions();

			if( false == string.IsNullOrEmpty( Options.Language ) )
			{
				CultureInfo.DefaultThreadCurrentCulture = new CultureInfo( Options.Language );
				CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo( Options.Language );
			}
		}

		public static void ConfigureLogging()
		{
			foreach( FileAppender appender in LogManager.GetRepository().GetAppenders().OfType<FileAppender>() )
			{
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
