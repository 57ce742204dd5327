/*
 * An IDataSource with a single view that forwards every select to the OnSelect event, so
 * GridViewModel supplies the rows through a handler.
 */
using System;
using System.Collections;
using System.Web.UI;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
	public class GridViewDataSource : IDataSource
	{
		readonly GridViewDataSourceView view;

		public event GridViewDataSourceSelectHandler OnSelect;

		public GridViewDataSource()
		{
			view = new GridViewDataSourceView(this, "View");
		}

		/// <summary>
		/// Ignores viewName and always returns the one view.
		/// </summary>
		public DataSourceView GetView(String viewName)
		{
			return view;
		}

		public ICollection GetViewNames()
		{
			return new String[] { View.Name };
		}

		public event EventHandler DataSourceChanged;

		protected GridViewDataSourceView View
		{
			get
			{
				return view;
			}
		}

		protected internal IEnumerable DoSelect(DataSourceSelectArguments arguments)
		{
			// With no subscriber it returns an empty DataView, so binding yields zero rows.
			if (OnSelect == null)
				return new System.Data.DataView();

			return OnSelect(this, arguments);
		}
	}
}
