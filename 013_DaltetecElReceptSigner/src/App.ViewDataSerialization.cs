/*
 * Serializes ViewData to JSON with Json.NET's default settings and returns that text as UTF-8
 * bytes.
 */
using System.Text;
using Newtonsoft.Json;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : System.Windows.Application
	{
		private byte[] SerializeViewData(ViewData data)
		{
			string json = JsonConvert.SerializeObject(data);
			byte[] jsonBytes = Encoding.UTF8.GetBytes(json);
			return jsonBytes;
		}
	}
}
