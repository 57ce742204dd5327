using System.Security.Cryptography.X509Certificates;

namespace Selvadex.Core.Logging.ObjectLogFormatters {
	/// <summary>
	/// Provides a log formatter for X.509 certificates.
	/// </summary>
	public class X509CertificateLogFormatter : DefaultObjectLogFormatter {
		#region DefaultObjectLogFormatter Members

		/// <summary>
		/// Converts the specified non-null object to a string.
		/// </summary>
		/// <param name="o">The non-null object.</param>
		/// <returns></returns>
		protected override string DoLog(object o) {
			X509Certificate2 cert = (X509Certificate2)o;
			// Subject and issuer appear as simple names (forIssuer false, then true). Validity
			// dates appear in local time, formatted with the current culture.
			return string.Format
				(
					"[validFrom={0}, validTo={1}, subject={2}, issuer={3}, serial={4}]",
					cert.NotBefore, cert.NotAfter, cert.GetNameInfo(X509NameType.SimpleName, false),
					cert.GetNameInfo(X509NameType.SimpleName, true), cert.SerialNumber
				);
		}

		#endregion
	}
}
