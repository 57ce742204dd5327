/*
 * Supplies autocomplete items for the Diagnoza code list. Like the other code-list loaders, it
 * looks up matches in CiselnikyCacheProvider and maps each entry to an anonymous object with Kod
 * and Jmeno, where Jmeno comes from Nazev. It also adjusts list-building and empty-value settings
 * inherited from CiselnikListItemsLoader.
 */
using System.Collections;
using System.Linq;

using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

using static Daltetec.ElRecept.Model.Caching.CacheProviders;
using Daltetec.ElRecept.Model.Ciselniky;
using Selvadex.Core.Aspects;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class DiagnozaListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
    {
        public DiagnozaListItemsLoader() : base(typeof(Diagnoza))
        {
            ActionName = null; // vypnuto odeslani dat serveru pro naplneni dalsi ciselniku
            // These assignments run after base(typeof(Diagnoza)) has finished, so they override
            // whatever values the base constructor set for these inherited members.
            CreateItemsOnBuild = true;
            CreateItemsOnRefresh = false;
            NullValue = "";
            NullText = "-";
        }

        public string ActionName { get; }

        [Log]
        public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
        {
            return CiselnikyCacheProvider.Lookup(typeof(Diagnoza), value)
                                         .Cast<Diagnoza>()
                                         .Select(c => new { Kod = c.Kod, Jmeno = c.Nazev });
        }
    }
}
