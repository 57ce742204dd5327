using System.Collections.Generic;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    /// <summary>
    /// Serves items for list values.
    /// </summary>
    public interface IListItemsLoader
    {
        /// <summary>
        /// Gets a value indicating whether items should be creatd when building metadata.
        /// </summary>
        bool CreateItemsOnBuild { get; }

        /// <summary>
        /// Gets a value indicating whether items should be created when metadata is refreshed.
        /// </summary>
        bool CreateItemsOnRefresh { get; }

        /// <summary>
        /// Gets a value used to signal to Value property of willingly selected item.
        /// </summary>
        object NullValue { get; }

        /// <summary>
        /// Gets a text associated with NullValue.
        /// </summary>
        string NullText { get; }

        /// <summary>
        /// Gets or sets a value indicating whether an action shall be initiated upon selection of item.
        /// </summary>
        bool ActionOnSelection { get; set; }

        /// <summary>
        /// Loads the items.
        /// </summary>
        /// <returns>
        /// Collection of UI items.
        /// </returns>
        IList<ListItem> LoadItems(MemberUIMetadata memberUIMetadata);

        /// <summary>
        /// Loads the objects.
        /// </summary>
        /// <returns>
        /// Collection of loaded objects.
        /// </returns>
        System.Collections.IEnumerable LoadObjects(MemberUIMetadata memberUIMetadata);

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="memberUIMetadata">The member UI metadata.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        object FormatValue(MemberUIMetadata memberUIMetadata, object value);

        /// <summary>
        /// Parses the value.
        /// </summary>
        /// <param name="memberUIMetadata">The member UI metadata.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        object ParseValue(MemberUIMetadata memberUIMetadata, object value);
    }
}
