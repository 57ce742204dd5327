/*
 * Supplies autocomplete items for the CestaPodani code list. The constructor hands the type to the
 * CiselnikListItemsLoader base. LoadObjects asks the shared CiselnikyCacheProvider for entries
 * matching the typed value and projects each into an anonymous object with Kod and Jmeno, where
 * Jmeno is taken from Nazev.
 */
using static Daltetec.ElRecept.Model.Caching.CacheProviders;

using System.Collections;
using System.Linq;

using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Ciselniky;
using Selvadex.Core.Aspects;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class CestaPodaniListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
    {
        public CestaPodaniListItemsLoader()
            : base(typeof (CestaPodani))
        {
            ActionName = null; // vypnuto odeslani dat serveru pro naplneni dalsi ciselniku
        }

        /// <summary>
        /// Get-only auto-property, so only the constructor can assign it; here it always stays
        /// null.
        /// </summary>
        public string ActionName { get; }

        [Log]
        public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
        {
            return CiselnikyCacheProvider.Lookup(typeof(CestaPodani), value)
                                         .Cast<CestaPodani>()
                                         .Select(c => new { Kod = c.Kod, Jmeno = c.Nazev });
        }
    }
}
