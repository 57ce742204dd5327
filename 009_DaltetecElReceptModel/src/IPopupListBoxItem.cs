namespace Daltetec.ElRecept.Model
{
    /// <summary>
    /// Polozka popup list boxu.
    /// </summary>
    public interface IPopupListBoxItem
    {
        /// <summary>
        /// Gets text of the popup list boxu item.
        /// </summary>
        string Text { get; }
        /// <summary>
        /// Gets id of the popup list boxu item.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Gets value indicating whether text of the popup list boxu item is clickable link.
        /// </summary>
        bool AsLink { get; }
    }
}
