/*
 * Carries certificate details for display and decides which signing certificates a named signer
 * may use. The certificate constructor copies the issuer and subject simple names, expiry and
 * serial number, and the name constructor adds the signer's first name and surname, which
 * ForSigningPerson joins. IsCertificateAllowed checks validity against today's date and then
 * requires both names as words of the subject. The remaining types only hold data: key and salt as
 * bytes or strings, a signature and certificate reply, and request fields.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.Utils;

namespace Daltetec.ElRecept.Business.Signer.Model
{
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class CertificateInfo
	{
		public CertificateInfo()
		{
		}

		public CertificateInfo( X509Certificate2 certificate )
		{
			// Passing true reads the issuer's name and false reads the subject's, so the two lines
			// differ only in that flag.
			this.Issuer = certificate.GetNameInfo( X509NameType.SimpleName, true );
			this.Subject = certificate.GetNameInfo( X509NameType.SimpleName, false );
			this.NotAfter = certificate.NotAfter;
			this.SerialNumber = certificate.SerialNumber;
		}

		public CertificateInfo( string signerFirstName, string signerSurname, X509Certificate2 certificate )
			: this( certificate )
		{
			this.SignerFirstName = signerFirstName;
			this.SignerSurname = signerSurname;
		}

		[ResourceMemberUIMetadata]
		public string SignerFirstName { get; set; }

		[ResourceMemberUIMetadata]
		public string SignerSurname { get; set; }

		public string ForSigningPerson
		{
			// A null name formats as empty, so a missing surname gives "Jan " with a trailing
			// space.
			get { return string.Format( "{0} {1}", SignerFirstName, SignerSurname ); }
		}

		[ResourceMemberUIMetadata]
		public string Issuer { get; set; }

		[ResourceMemberUIMetadata]
		public string Subject { get; set; }

		[ResourceMemberUIMetadata]
		public DateTime NotAfter { get; set; }

		[ResourceMemberUIMetadata]
		public string SerialNumber { get; set; }

		[Log]
		public static bool IsCertificateAllowed(X509Certificate2 certificate, string normalizedFirstName, string normalizedSurname)
		{
			// Validity is checked against midnight today. A certificate valid from later today is
			// excluded, while one expiring later today is still offered.
			if (certificate.NotBefore > DateTime.Today || certificate.NotAfter < DateTime.Today)
			{
				return false;
			}

			string subject = certificate.GetNameInfo(X509NameType.SimpleName, false);
			// Without a subject name there is nothing to match, so the certificate is rejected.
			if (subject == null)
			{
				return false;
			}
			// Both names must appear as whole space-separated words of the simple name, e.g.
			// "MUDr. Jan Novak" gives mudr., jan and novak.
			String[] subjects = subject.RemoveDiacritics().ToLower().Split(' ');
			// Contains compares exactly, so callers must pass names already lowercased and free of
			// diacritics, or "Novak" never matches "novak".
			return subjects.Contains(normalizedFirstName) && subjects.Contains(normalizedSurname);
		}
	}

	public struct KeyRawData
	{
		public byte []key;
		public byte []salt;

		public override string ToString()
		{
			// Both arrays must be set, because ToBase64String throws on a null array.
			return string.Format( "{0}, {1}", System.Convert.ToBase64String( key ), System.Convert.ToBase64String( salt ) );
		}
	}

	public class KeyData
	{
		public string key;
		public string salt;
	}

	public class ResponseData
	{
		public string signature;
		public string certificate;
	}

	public class RequestData
	{
		public string Command;
		public string DataGuid;
		public string Digest;
		public string FirstName;
		public string Surname;
		public string Prescription;
		public string ViewData;
		public string Json;
		public string Version;
	}
}
