/*
 * A data source view that tells the grid it supports sorting, paging and a total row count, and
 * passes each select to its owning GridViewDataSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
	public class GridViewDataSourceView : DataSourceView
	{
		readonly GridViewDataSource owner;

		public GridViewDataSourceView(IDataSource owner, String viewName)
			: base(owner, viewName)
		{
			// The cast requires the owner to be a GridViewDataSource; any other IDataSource throws
			// InvalidCastException at construction.
			this.owner = (GridViewDataSource)owner;
        }

		public override bool CanSort
		{
			get
			{
				return true;
			}
		}

		public override bool CanPage
		{
			get
			{
				return true;
			}
		}

		public override bool CanRetrieveTotalRowCount
		{
			get
			{
				return true;
			}
		}

		protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
		{
			return owner.DoSelect(arguments);
		}
	}
}
