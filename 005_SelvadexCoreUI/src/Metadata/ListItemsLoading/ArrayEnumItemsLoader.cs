/*
 * Enum list loader that never prepends a null item to the lists it builds, and otherwise loads,
 * formats and parses values as EnumItemsLoader does.
 */
using System;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    [Serializable]
    public class ArrayEnumItemsLoader : EnumItemsLoader
    {
        public ArrayEnumItemsLoader() : base()
        {
        }

        public ArrayEnumItemsLoader(Type enumType) : base(enumType)
        {
        }

        public ArrayEnumItemsLoader(Type enumType, bool createItemsOnBuild, bool createItemsOnRefresh) : base(enumType, createItemsOnBuild, createItemsOnRefresh)
        {
        }

        /// <summary>
        /// Returns false without the base work, so nullValue is also no longer reset from
        /// EmptyValue or the alternate value.
        /// </summary>
        protected override bool IsNullItemNedded(MemberUIMetadata memberUIMetadata, object alternateNullValue = null)
        {
            return false;
        }
    }
}
