/*
 * Carries one load request from a grid view model to the command that fills it: the select
 * arguments, the current sort, and a Data slot for the rows.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
	public class DataLoadArguments : EventArgs
	{
		GridViewModel viewModel;

		public DataLoadArguments(GridViewModel viewModel, DataSourceSelectArguments arguments, String sortExpression, SortDirection sortDirection)
		{
			this.viewModel = viewModel;
			this.Arguments = arguments;
			this.SortExpression = sortExpression;
			this.SortDirection = sortDirection;
		}

		public GridViewModel ViewModel
		{
			get { return viewModel; }
		}

		public DataSourceSelectArguments Arguments { get; set; }

		public String SortExpression{ get; set;}

		public SortDirection SortDirection { get; set; }

		/// <summary>
		/// Stays null until the load command sets it. GridViewModel returns whatever is here to the
		/// grid.
		/// </summary>
		public System.Collections.IEnumerable Data{ get; set;}
	}
}
