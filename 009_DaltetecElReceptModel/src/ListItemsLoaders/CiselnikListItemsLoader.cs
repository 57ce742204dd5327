/*
 * Supplies list items for one code-list type from the code-list cache, using codes as the item
 * values. It also converts between codes and records: FormatValue turns a bound value into a code,
 * and ParseValue turns a chosen code back into a record, or leaves it a code, depending on the
 * bound member's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Ciselniky;
using static Daltetec.ElRecept.Model.Caching.CacheProviders;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    /// <summary>
    /// Načítá položky číselníku z cache číselníků. Hodnotou položky je kód záznamu.
    /// </summary>
    public abstract class CiselnikListItemsLoader : IListItemsLoader
    {
        private readonly Type ciselnikType;

        protected CiselnikListItemsLoader(Type ciselnikType)
        {
            this.ciselnikType = ciselnikType;
        }

        public bool CreateItemsOnBuild { get; set; }

        public bool CreateItemsOnRefresh { get; set; }

        public object NullValue { get; set; }

        public string NullText { get; set; }

        public bool ActionOnSelection { get; set; }

        public IList<ListItem> LoadItems(MemberUIMetadata memberUIMetadata)
        {
            // The null entry always comes first, followed by each record as "code / name"; for
            // example, code A1 named X gives "A1 / X".
            var items = new List<ListItem> { new ListItem(NullValue, NullText) };
            items.AddRange(CiselnikyCacheProvider.LoadAll(ciselnikType).Select(c => new ListItem(c.Kod, c.Kod + " / " + c.Nazev)));
            return items;
        }

        public IEnumerable LoadObjects(MemberUIMetadata memberUIMetadata)
        {
            return CiselnikyCacheProvider.LoadAll(ciselnikType);
        }

        public object FormatValue(MemberUIMetadata memberUIMetadata, object value)
        {
            if (value == null)
            {
                return NullValue;
            }
            // A value that is not a record is taken to be a code already and passes through
            // unchanged.
            return value is Ciselnik ciselnik ? ciselnik.Kod : value;
        }

        public object ParseValue(MemberUIMetadata memberUIMetadata, object value)
        {
            // The null entry's value and an empty string both clear the member to null.
            if (value == null || Equals(value, NullValue) || Equals(value, string.Empty))
            {
                return null;
            }
            if (memberUIMetadata != null && typeof(Ciselnik).IsAssignableFrom(memberUIMetadata.MemberType))
            {
                // The value must be a string here, or the cast throws; an unknown code gives null.
                return CiselnikyCacheProvider.LoadAll(ciselnikType).FirstOrDefault(c => c.Kod == (string)value);
            }
            return value;
        }
    }
}
