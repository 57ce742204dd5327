/*
 * Supplies autocomplete suggestions of persons linked to the current patient user. customData is a
 * list of tokens separated by semicolons. "PovolitLekarum" allows doctors and "PovolitLekarnikum"
 * allows pharmacists, and any other token is ignored. A person matches when the typed text occurs,
 * ignoring case, in their first name, surname or address. Matches are sorted by surname, then
 * first name.
 */
using System;
using System.Collections;
using System.Linq;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.EI;
using Daltetec.ElRecept.Model.Security;
using static Daltetec.ElRecept.Model.Wsc.Wsc;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
	public class PristupVyjimkaListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
	{
		public PristupVyjimkaListItemsLoader() : base(typeof(Osoba))
		{
			this.ActionName = null;
		}

		public string ActionName { get; }

		public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
		{
			try
			{
				// customData must be a string; any other type makes the cast throw.
				var types = ((string) customData).Split(';');

				var typyOsob = from r in types
					let typOsoby = r == "PovolitLekarum" ? TypOsoby.Lekar : r == "PovolitLekarnikum" ? TypOsoby.Lekarnik : (TypOsoby?)null
					where typOsoby.HasValue
					select typOsoby;
				return
					from o in WscFactory.ExterniIdentityWsc.NacistOsobyProPacientaCached(((UzivatelPacient) Uzivatel.CurrentUser).IDPacienta)
						.Where(o => typyOsob.Any(t => t == o.TypOsoby) && ((o.Jmeno?.ToUpper().Contains(value.ToUpper()) ?? false) || (o.Prijmeni?.ToUpper().Contains(value.ToUpper()) ?? false) || (o.AdresaText?.ToUpper().Contains(value.ToUpper()) ?? false)))
					.OrderBy(o => o.Prijmeni).ThenBy(o => o.Jmeno)
					select new { Value = (o.CeleJmeno), Text = (o.CeleJmeno + ", " + EnumFormatter.FormatValue((string)null, o.TypOsoby) + ""), Id = o.Id};
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
