using System;

namespace Daltetec.ElRecept.Model.eHealth
{
	/// <summary>
	/// eHealth Zámek
	/// </summary>
	public class Zamek
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="platnostDo">Datum platnosti do</param>
		/// <param name="uzivatel">uživatel</param>
		/// <param name="organizace">organizace</param>
		public Zamek(DateTime platnostDo, String uzivatel, String organizace)
		{
			this.PlatnostDo = platnostDo;
			this.Uzivatel = uzivatel;
			this.Organizace = organizace;
		}

		/// <summary>
		/// Datum platnosti do
		/// </summary>
		public DateTime PlatnostDo
		{
			get;
			set;
		}

		/// <summary>
		/// uživatel
		/// </summary>
		public String Uzivatel
		{
			get;
			set;
		}

		/// <summary>
		/// organizace
		/// </summary>
		public String Organizace
		{
			get;
			set;
		}

	}
}
