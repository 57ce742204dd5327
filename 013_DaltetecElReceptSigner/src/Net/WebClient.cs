/*
 * Web client that adds the stored session id as the ASP.NET session cookie to every request.
 */
using System.Net;

namespace Daltetec.ElRecept.Signer.Net
{
	public class WebClient : System.Net.WebClient
	{
		public string SessionId { get; set; }

		protected override WebRequest GetWebRequest( System.Uri address )
		{
			// The cast holds only for HTTP or HTTPS addresses.
			HttpWebRequest request = (HttpWebRequest) base.GetWebRequest( address );

			if( false == string.IsNullOrEmpty( SessionId ) )
			{
				if( request.CookieContainer == null )
				{
					request.CookieContainer = new CookieContainer();
				}

				// The cookie's domain is localhost and its path is "/".
				request.CookieContainer.Add( new Cookie( "ASP.NET_SessionId", SessionId, "/", "localhost" ) );
			}
			return request;
		}
	}
}
