/*
 * Keeps the signer's user settings, a language name and a map of certificates keyed by string, in
 * one JSON file. LoadOptions falls back to a fresh Options when the file is absent, unreadable or
 * holds JSON null. SaveOptions writes the whole object back. The path is resolved on first access
 * and cached in a static field, so later changes to the Environment setting have no effect.
 */
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Business.Signer
{
	[System.Serializable]
	public class Options
	{
		public System.Collections.Generic.IDictionary<string, CertificateInfo> LastCertificates
		{
			get { return lastCertificates; }
		}

		public string Language { get; set; }

		public static Options LoadOptions()
		{
			// A missing file is the normal first-run case, not an error.
			if( false == System.IO.File.Exists( Filename ) )
			{
				return new Options();
			}

			Options result;

			try
			{
				using( System.IO.FileStream fileStream = System.IO.File.Open( Filename, System.IO.FileMode.Open ) )
				using( System.IO.StreamReader reader = new System.IO.StreamReader( fileStream ) )
				{
					result = Newtonsoft.Json.JsonConvert.DeserializeObject<Options>( reader.ReadToEnd() );
				}
			}
			catch
			{
				result = null;
			}

			return (null != result) ? result : new Options();
		}

		public void SaveOptions()
		{
			try
			{
				// FileMode.Create truncates an existing file, so a shorter JSON leaves no old tail
				// behind.
				using( System.IO.FileStream fileStream = System.IO.File.Open( Filename, System.IO.FileMode.Create, System.IO.FileAccess.Write ) )
				using( System.IO.StreamWriter writer = new System.IO.StreamWriter( fileStream ) )
				{
					writer.Write( Newtonsoft.Json.JsonConvert.SerializeObject( this ) );
				}
			}
			catch( System.Exception exception )
			{
				// Write failures do not leave this method, so callers such as ChangeLanguage carry
				// on as if the save succeeded.
				HandleException( exception );
			}
		}

		[Log]
		protected void HandleException( System.Exception exception )
		{
		}

		protected static string Filename
		{
			get
			{
				if( null == filename )
				{
					filename = GetFilename();
				}

				return filename;
			}
		}

		[Log]
		protected static string GetFilename()
		{
			// The setting defaults to Production, so only a LOCAL configuration keeps the file
			// next to the assembly.
			if( Properties.Settings.Default.Environment == "LOCAL" )
			{
				return System.IO.Path.Combine( System.IO.Path.GetDirectoryName( typeof( Options ).Assembly.Location ), "signer.dat" );
			}

			// SpecialFolderOption.Create makes the roaming application-data folder if it is
			// absent, and CreateDirectory adds the subfolder, doing nothing when it already
			// exists.
			string appDataPath = System.IO.Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData, System.Environment.SpecialFolderOption.Create ), @"Lornemex Business Solutions s.r.o\E-recept Signer" );
			System.IO.Directory.CreateDirectory( appDataPath );

			return System.IO.Path.Combine( appDataPath, "signer.dat" );
		}

		private readonly System.Collections.Generic.IDictionary<string, CertificateInfo> lastCertificates = new System.Collections.Generic.Dictionary<string, CertificateInfo>();
		private static string filename;
	}
}
