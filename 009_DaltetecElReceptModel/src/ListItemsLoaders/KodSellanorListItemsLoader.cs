/*
 * Autocomplete source for LecivyPripravek records. The base class lists them whole, while
 * LoadObjects asks the cache lookup for matches to the typed value.
 */
using System.Collections;
using System.Linq;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using static Daltetec.ElRecept.Model.Caching.CacheProviders;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    /// <summary>
    /// Našeptává léčivé přípravky z číselníku podle kódu nebo názvu.
    /// </summary>
    public class KodSellanorListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
    {
        public KodSellanorListItemsLoader() : base(typeof(Ciselniky.LecivyPripravek))
        {
            this.ActionName = null;
        }

        public string ActionName { get; }

        /// <summary>
        /// Each match becomes an anonymous object with Value set to the code and Text to the name;
        /// the typed range variable casts every result.
        /// </summary>
        public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
        {
            return from Ciselniky.LecivyPripravek c in CiselnikyCacheProvider.Lookup(typeof(Ciselniky.LecivyPripravek), value)
                   select new { Value = c.Kod, Text = c.Nazev };
        }
    }
}
