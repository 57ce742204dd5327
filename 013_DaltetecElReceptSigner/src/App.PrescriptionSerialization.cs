/*
 * Turns a Predpis into a byte array with BinaryFormatter, using an in-memory stream.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private byte[] SerializePrescription(Predpis predpis)
		{
			MemoryStream ms = new MemoryStream();
			new BinaryFormatter().Serialize(ms, predpis);
			ms.Flush();
			// ToArray copies the whole buffer whatever the stream position is, so no rewind is
			// needed after Serialize.
			byte[] result = ms.ToArray();
			return result;
		}
	}
}
