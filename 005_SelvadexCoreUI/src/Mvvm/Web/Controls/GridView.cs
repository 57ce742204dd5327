/*
 * Adapts an ASP.NET GridView to IGridView, so the view model can set the data source, paging and
 * view state, and read cell text and data keys without touching the control.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
	public class GridView : IGridView
	{
		readonly System.Web.UI.WebControls.GridView gridView;

		public GridView(System.Web.UI.WebControls.GridView gridView)
		{
			this.gridView = gridView;
		}

		public string ID
		{
			get { return gridView.ID; }
		}

		public string UniqueID
		{
			get { return gridView.UniqueID; }
		}

		public object DataSource
		{
			get { return gridView.DataSource; }
			set { gridView.DataSource = value; }
		}

		public int PageIndex
		{
			get { return gridView.PageIndex; }
			set { gridView.PageIndex = value; }
		}

		public int PageSize
		{
			get { return gridView.PageSize; }
			set { gridView.PageSize = value; }
		}

		public bool EnableGridViewState
		{
			get { return gridView.EnableViewState; }
			set { gridView.EnableViewState = value; }
		}

		public GridViewModel GridViewModel { get; set; }

		public string GetDataText(int row, int column)
		{
			return gridView.Rows[row].Cells[column].Text;
		}

		/// <summary>
		/// Returns null only when the row's DataKey entry is null. Row and key index checks are
		/// left to the grid's own collections.
		/// </summary>
		public object GetDataKey(int row, int keyIndex)
		{
			DataKey keyItem = gridView.DataKeys[row];
			if (keyItem != null)
			{
				return keyItem[keyIndex];
			}

			return null;
		}
	}
}
