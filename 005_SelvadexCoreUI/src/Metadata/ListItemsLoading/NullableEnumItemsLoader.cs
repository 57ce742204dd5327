/*
 * Enum list loader that always prepends a null item, whatever the member's type or required state,
 * and leaves out the enum value equal to the member's EmptyValue.
 */
using System;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    [Obsolete("nepouziva se, smazat")]
    public class NullableEnumItemsLoader : EnumItemsLoader
    {
        public NullableEnumItemsLoader() : base()
        {
        }

        public NullableEnumItemsLoader(Type enumType) : base(enumType)
        {
        }

        public NullableEnumItemsLoader(Type enumType, bool createItemsOnBuild, bool createItemsOnRefresh) : base(enumType, createItemsOnBuild, createItemsOnRefresh)
        {
        }

        #region Overrides
        
        protected override bool IsNullItemNedded(MemberUIMetadata memberUIMetadata, object alternateNullValue = null)
        {
            // Unlike the base, this overwrites nullValue on every call, even after NullValue was
            // set explicitly. It also dereferences memberUIMetadata, which must not be null.
            this.nullValue = memberUIMetadata.EmptyValue ?? alternateNullValue;
            return true;
        }
        
        protected override ListItem CreateListItem(object enumValue, Type _enumType, EnumUIMetadata enumMetadata, MemberUIMetadata memberMetadata)
        {
            // memberMetadata must not be null here either.
            if (object.Equals(enumValue, memberMetadata.EmptyValue))
            {
                return null;
            }

            return base.CreateListItem(enumValue, _enumType, enumMetadata, memberMetadata);
        }

        #endregion
    }
}
