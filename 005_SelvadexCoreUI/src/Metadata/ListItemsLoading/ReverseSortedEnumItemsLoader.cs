/*
 * Enum list loader that adds SortReverse on top of the name sorting set by SortedEnumItemsLoader,
 * so captions run in descending current-culture order.
 */
using System;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    public class ReverseSortedEnumItemsLoader : SortedEnumItemsLoader
    {
        public ReverseSortedEnumItemsLoader() : base()
        {
            this.SortReverse = true;
        }

        public ReverseSortedEnumItemsLoader(Type enumType) : base(enumType)
        {
            this.SortReverse = true;
        }

        public ReverseSortedEnumItemsLoader(Type enumType, bool createItemsOnBuild, bool createItemsOnRefresh) : base(enumType, createItemsOnBuild, createItemsOnRefresh)
        {
            this.SortReverse = true;
        }
    }
}
