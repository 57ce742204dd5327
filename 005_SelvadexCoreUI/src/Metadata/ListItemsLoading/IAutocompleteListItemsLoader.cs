namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    /// <summary>
    /// Serves items for autocomleted items.
    /// </summary>
    public interface IAutocompleteListItemsLoader : IListItemsLoader
    {
        string ActionName { get; }

        System.Collections.IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData);
    }
}
