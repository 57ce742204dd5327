using System;

namespace Daltetec.ElRecept.Signer.Initialization
{
	public class ArgumentsParser
	{
		public const string PROTOCOL_NAME = "erpsign://";
		private readonly string argument;
		private int connectionTimeout;
		private int signatureTimeout;

		public ArgumentsParser(string argument)
		{
			this.argument = argument;
		}

		[Selvadex.Core.Logging.Attributes.Log( LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.Entry | Selvadex.Core.Aspects.MethodBoundaryStage.Exit | Selvadex.Core.Aspects.MethodBoundaryStage.OnException )]
		public ArgumentsParser Parse()
		{
			string[] args = argument.Replace( PROTOCOL_NAME, "" ).Split( new char[] {'?'}, StringSplitOptions.RemoveEmptyEntries );

			for ( int i = 0; i < args.Length; i++)
			{
				string[] split = args[i].Split( '=' );

				// Keys match case-sensitively, unknown keys are ignored and a repeated key
				// overwrites the earlier value.
				switch ( split[ 0 ] )
				{
					case "port":
						ServerPort = Int32.Parse( split[ 1 ] );
						break;

					case "guid":
						RequestGuid = split[ 1 ];
						break;

					case "connectiontimeout":
						connectionTimeout = Int32.Parse( split[ 1 ] );
						break;

					case "signaturetimeout":
						signatureTimeout = Int32.Parse( split[ 1 ] );
						break;

					case "testingMode":
						TestingMode = bool.Parse( split[ 1 ] );
						break;
				}
			}

			// A missing port stays at 0, so it fails here too.
			if ( ServerPort <= 0 )
				throw new ApplicationException( "Invalid port specified." );

			if ( string.IsNullOrEmpty( RequestGuid ) )
				throw new ApplicationException( "Invalid request guid specified." );

			return this;
		}

		public int ServerPort { get; private set; }
		public string RequestGuid { get; private set; }
		public int ConnectionTimeout
		{
			// An unset or non-positive value yields 20.
			get { return connectionTimeout <= 0 ? 20 : connectionTimeout; }
		}
		public int SignatureTimeout
		{
			// An unset or non-positive value yields 120.
			get { return signatureTimeout <= 0 ? 120 : signatureTimeout; }
		}
		public bool TestingMode { get; private set; }
	}
}
