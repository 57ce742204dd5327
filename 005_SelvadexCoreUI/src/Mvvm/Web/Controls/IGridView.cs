using System;
using System.Collections;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
    /// <summary>
    /// Signature of data source handler.
    /// </summary>
    /// <param name="sender">Sender of event.</param>
    /// <param name="arguments">Arguments.</param>
    /// <returns>Enumerable data source.</returns>
    public delegate IEnumerable GridViewDataSourceSelectHandler(object sender, System.Web.UI.DataSourceSelectArguments arguments);

    public interface IGridView
    {
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        string ID { get; }

        /// <summary>
        /// Gets the unique ID.
        /// </summary>
        /// <value>The unique ID.</value>
        string UniqueID { get; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        object DataSource { get; set; }

        /// <summary>
        /// Gets or sets index of a current page.
        /// </summary>
        /// <value>Index of  page.</value>
        int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets page size.
        /// </summary>
        /// <value>Page size.</value>
        int PageSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="IGridView.GridViewModel"/> items will be stored to view state.
        /// </summary>
        bool EnableGridViewState { get; set; }

        /// <summary>
        /// Gets or sets grid view model, gets model from data source and eventually writes it to ViewState.
        /// </summary>
        /// <value>The grid view model.</value>
        GridViewModel GridViewModel { get; set; }

        /// <summary>
        /// Gets data text at specified row and column.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>Formatted text.</returns>
        string GetDataText(int row, int column);

        /// <summary>
        /// Gets data key of specified column.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="keyIndex">Name of the key.</param>
        /// <returns>Data key.</returns>
        object GetDataKey(int row, int keyIndex);
    }
}
