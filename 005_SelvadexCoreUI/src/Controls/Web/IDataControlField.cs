namespace Selvadex.Core.UI.Controls.Web
{
    /// <summary>
    /// Interface for DataControlFieldWithMetadata;
    /// </summary>
    public interface IDataControlField
    {
        /// <summary>
        /// The column metadata
        /// </summary>
        Metadata.IColumnUIMetadata ColumnMetadata { get; set; }

        /// <summary>
        /// Gets or sets name of the data field.
        /// </summary>
        /// <value>The name of the data field.</value>
        string DataField { get; set; }
    }
}
