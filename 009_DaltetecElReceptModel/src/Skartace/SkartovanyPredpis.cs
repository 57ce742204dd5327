using System;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Skartace
{
	/// <summary>
	/// Obsahuje data z logu skartovaných receptů.
	/// </summary>
	[Serializable, ResourceEntityUIMetadata(Cultures = "en")]
	public class SkartovanyPredpis
	{
		/// <summary>
		/// ID dokladu jako text.
		/// </summary>
		[ResourceMemberUIMetadata]
		public string IdDokladuNew { get; set; }

		/// <summary>
		/// ID dokladu jako GUID.
		/// </summary>
		[ResourceMemberUIMetadata]
		public Guid? IdDokladuGuid { get; set; }

		/// <summary>
		/// Datum vystavení dokladu.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime DatumVystaveni { get; set; }

		/// <summary>
		/// Datum skartování dokladu.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime Skartovano { get; set; }
	}
}
