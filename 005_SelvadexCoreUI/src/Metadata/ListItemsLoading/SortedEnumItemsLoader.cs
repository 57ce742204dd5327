/*
 * Enum list loader that turns on SortByName in each constructor, so items are ordered by caption
 * in ascending current-culture order rather than by enum value.
 */
using System;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    public class SortedEnumItemsLoader : EnumItemsLoader
    {
        public SortedEnumItemsLoader() : base()
        {
            this.SortByName = true;
        }

        public SortedEnumItemsLoader(Type enumType) : base(enumType)
        {
            this.SortByName = true;
        }

        public SortedEnumItemsLoader(Type enumType, bool createItemsOnBuild, bool createItemsOnRefresh) : base(enumType, createItemsOnBuild, createItemsOnRefresh)
        {
            this.SortByName = true;
        }
    }
}
