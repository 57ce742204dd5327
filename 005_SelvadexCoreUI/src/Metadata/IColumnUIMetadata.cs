using System;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Column Metadata interface
    /// </summary>
    public interface IColumnUIMetadata : IUIMetadata
    {
        /// <summary>
        /// Gets or sets the Name of the Column.<see cref="IColumnUIMetadata.ColumnName"/>
        /// </summary>
        string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the Column value formatter.<see cref="IColumnUIMetadata.Formatter"/>.
        /// </summary>
        Formatting.IMemberFormatter Formatter { get; set; }

        /// <summary>
        /// Gets or sets the Column value format.
        /// </summary>
        string Format { get; set; }

        /// <summary>
        /// Gets the Visible property.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets or sets the Column width.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets the column index.
        /// </summary>
        int ColumnIndex { get; set; }

        /// <summary>
        /// Gets the type of the column.
        /// </summary>
        /// <value>
        /// The type of the column.
        /// </value>
        Type ColumnType { get; }

        /// <summary>
        /// Formats the value of the column.
        /// </summary>
        /// <param name="value">The value.<see cref="IColumnUIMetadata.FormatValue"/>.</param>
        /// <returns></returns>
        string FormatValue(object value);

        /// <summary>
        /// Gets the value from the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>Value</returns>
        object GetValue(object entity);
    }
}
