/*
 * Turns each Language value into a list item whose key is the value's ToString text, with a
 * caption chosen by how much UI metadata is available.
 */
using System;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Business.Signer.Model.ItemsLoaders
{
    /// <summary>
    /// Загрузчик данных в списки с выбором значений перечисления Language на основе <see cref="EnumItemsLoader"/>.
    /// </summary>
    public class LanguageListItemsLoader : EnumItemsLoader
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public LanguageListItemsLoader()
            : base(typeof(Language))
        {
        }

        protected override ListItem CreateListItem(object enumValue, Type _enumType, Selvadex.Core.UI.Metadata.EnumUIMetadata enumMetadata, Selvadex.Core.UI.Metadata.MemberUIMetadata memberMetadata)
        {
            if (enumMetadata == null)
            {
                // With no enum metadata, the "G" format shows the member name, or a
                // comma-separated list for combined flag values.
                return new ListItem(enumValue.ToString(), Enum.Format(_enumType, enumValue, "G"));
            }

            if (memberMetadata == null)
            {
                // Every member without its own metadata gets the same enum-level caption.
                return new ListItem(enumValue.ToString(), enumMetadata.Caption);
            }

            return new ListItem(enumValue.ToString(), enumMetadata.GetCaption(memberMetadata.ResourceMode));
        }
    }
}
