/*
 * Drives an IGridView. It keeps the sort, page and bound state, and gives the grid a
 * GridViewDataSource whose selects are answered by DataLoadCommand. Each constructor subscribes to
 * the owner's OnGetStateObject, so the sort and, when persistent, the bound flag are saved in view
 * state under keys built from the grid's UniqueID. A grid may be attached after construction; an
 * earlier page change or bind is then replayed in the GridView setter. Sorting and paging events
 * reach Sort and ChangePage through DelegateCommands.
 */
using System;
using System.Collections;
using System.Windows.Input;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvadex.Core.UI.Mvvm.Commands;
using Selvadex.Core.Validation;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Mvvm.Web.State;
using Selvadex.Core.UI.Mvvm.Web.Binding;
using Selvadex.Core.Logging;
using Selvadex.Core.UI.Mvvm.Web.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Controls
{
	public class GridViewModel : PageViewModel
	{
		/// <summary>
		/// Defaults to true. Only the constructor with a persistent argument can turn it off, which
		/// keeps the DataBound flag out of saved state.
		/// </summary>
		private readonly bool persistent = true;
		readonly PageViewModel owner;
		IGridView gridView;

		/// <summary>
		/// Records whether the grid should have a data source, so a grid attached later is bound or
		/// unbound to match.
		/// </summary>
		bool dataBound;

		/// <summary>
		/// Holds a page index requested before any grid was attached.
		/// </summary>
		int? pageIndex;
		ICommand _DataLoadCommand;
		ICommand _ExportCommand;
		ICommand _PageIndexChangingCommand;
		ICommand _SortingCommand;
		ICommand _RowButtonCLickCommand;
		ICommand _FilterCommand;

		#region Constructor
		public GridViewModel(PageViewModel owner)
			:this(owner,false)
		{
		}

		public GridViewModel(PageViewModel owner, bool bindOnStart)
			: base((IPageView)owner.View)
		{
			this.owner = owner;
			owner.OnGetStateObject += delegate(PageViewModel sender)
			{
				return GetStateObject();
			};

			SortingCommand = new DelegateCommand(this.GridView_Sorting);
			PageIndexChangingCommand = new DelegateCommand(this.GridView_PageIndexChanging);

			// With no grid attached yet, DataBind only sets dataBound; the GridView setter does
			// the actual binding later.
			if (bindOnStart)
			{
				this.DataBind();
			}
		}

		public GridViewModel(PageViewModel owner, bool bindOnStart,TableUIMetadata tableMetadata)
			: base((IPageView)owner.View)
		{
			this.owner = owner;
			this.TableMetadata = tableMetadata;

			owner.OnGetStateObject += delegate(PageViewModel sender)
			{
				return GetStateObject();
			};

			SortingCommand = new DelegateCommand(this.GridView_Sorting);
			PageIndexChangingCommand = new DelegateCommand(this.GridView_PageIndexChanging);

			if (bindOnStart)
			{
				this.DataBind();
			}
		}
		
		public GridViewModel(PageViewModel owner, bool bindOnStart,bool persistent)
			: base((IPageView)owner.View)
		{
			this.owner = owner;
			this.persistent = persistent;
			owner.OnGetStateObject += delegate(PageViewModel sender)
			{
				return GetStateObject();
			};

			SortingCommand = new DelegateCommand(this.GridView_Sorting);
			PageIndexChangingCommand = new DelegateCommand(this.GridView_PageIndexChanging);

			if (bindOnStart)
			{
				this.DataBind();
			}
		}
		#endregion

		public PageViewModel Owner
		{
			get { return owner; }
		}

		public IPageView PageView
		{
			get { return (IPageView)owner.View; }
		}

		public TableUIMetadata TableMetadata { get; set; }

		public IGridView GridView
		{
			get
			{
				return gridView;
			}
			[Assert]
			set
			{
				gridView = value;

				// Replays a page chosen through ChangePage before a grid existed.
				if (pageIndex.HasValue)
				{
					gridView.PageIndex = pageIndex.Value;
				}

				// Always overwrites the new grid's DataSource: a fresh GridViewDataSource when
				// bound, null otherwise.
				if (dataBound)
					DataBind();
				else
					DataUnbind();
			}
		}

        
		public ICommand DataLoadCommand
		{
			get
			{
				return _DataLoadCommand;
			}
			[Assert]
			set
			{
				_DataLoadCommand = value;
			}
		}

		public ICommand ExportCommand
		{
			get
			{
				return _ExportCommand;
			}
			[Assert]
			set
			{
				_ExportCommand = value;
			}
		}

		public ICommand PageIndexChangingCommand
		{
			get
			{
				return _PageIndexChangingCommand;
			}
			[Assert]
			set
			{
				_PageIndexChangingCommand = value;
			}
		}
		public ICommand SortingCommand
		{
			get
			{
				return _SortingCommand;
			}
			[Assert]
			set
			{
				_SortingCommand = value;
			}
		}

		public ICommand RowButtonCLickCommand
		{
			get
			{
				return _RowButtonCLickCommand;
			}
			[Assert]
			set
			{
				_RowButtonCLickCommand = value;
			}
		}

		public ICommand FilterCommand
		{
			get
			{
				return _FilterCommand;
			}
			[Assert]
			set
			{
				_FilterCommand = value;
			}
		}

		public String SortExpression { get; set; }

		public SortDirection SortDirection { get; set; }

		public Boolean DataBound { get { return dataBound; } }

		public void DataBind()
		{
			// Each call creates a new GridViewDataSource. Rows are fetched later, when the grid
			// selects from it.
			if (gridView != null)
				gridView.DataSource = CreateDataSource();

			this.dataBound = true;
		}

		public void DataUnbind()
		{
			if (gridView != null)
				gridView.DataSource = null;

			this.dataBound = false;
		}

		/// <summary>
		/// If the column is the same as the current one, the direction toggles (Ascending becomes
		/// Descending). A new column starts Ascending. The direction argument is ignored, and
		/// nothing is rebound here.
		/// </summary>
		public virtual void Sort(String _sortExpression, SortDirection _sortDirection)
		{
			if (_sortExpression == SortExpression)
			{ this.SortDirection = (SortDirection == SortDirection.Ascending) ? SortDirection.Descending : SortDirection.Ascending; }
			else
			{
				this.SortDirection = SortDirection.Ascending;
				this.SortExpression = _sortExpression;
			}
		}

		public void ChangePage(int newPageIndex)
		{
			// The index is not range-checked here.
			if (this.GridView == null)
				pageIndex = newPageIndex;
			else
				this.GridView.PageIndex = newPageIndex;
		}

		#region IState Members
		public override IState GetStateObject()
		{
			var stateCollection = (StateCollection)base.GetStateObject();

			//Sort state
			var sortExpressionProperty = new Binding.DependencyProperty<String>(
				() => SortExpression,
				(value) => SortExpression = value);

			// The key is supplied as a delegate, so evaluating it needs an attached grid;
			// EnsureGridView throws otherwise.
			stateCollection.Add(new Web.State.DependencyPropertyState<String>(() => this.EnsureGridView().UniqueID + "SortExpression", sortExpressionProperty, StateStorage.ViewState));

			var sortDirectionProperty = new Binding.DependencyProperty<SortDirection>(
				() => SortDirection,
				(value) => SortDirection = value);

			stateCollection.Add(new Web.State.DependencyPropertyState<SortDirection>(
				() => this.EnsureGridView().UniqueID + "SortDirection",
				sortDirectionProperty,
				StateStorage.ViewState));

			// Restoring true rebinds through DataBind and restoring false clears the source, so a
			// postback recovers the bound state without another DataBind call.
			if (persistent)
			{
				//DataBound
				var dataBoundProperty = new Binding.DependencyProperty<Boolean>(
					() => dataBound,
					(value) =>
					{
						if (value)
							DataBind();
						else
							DataUnbind();
					}
					);

				stateCollection.Add(new Web.State.DependencyPropertyState<Boolean>(() => this.EnsureGridView().UniqueID + "DataBound", dataBoundProperty, StateStorage.ViewState));
			}

			return stateCollection;
		}
		#endregion
		#region EnsureGridView Helper
		/// <summary>
		/// Throws instead of returning null, so a state key is never built from a missing grid.
		/// </summary>
		protected IGridView EnsureGridView()
		{
			if (this.GridView == null)
				throw new NullReferenceException("GridViewModel has not been bound to any IGridView control.");

			return this.GridView;
		}
		#endregion

		#region GridViewDataSource Helpers
		protected IDataSource CreateDataSource()
		{
			var dataSource = new GridViewDataSource();
			
			dataSource.OnSelect += this.DataSource_OnSelect;

			return dataSource;
		}

		/// <summary>
		/// Runs when the grid selects. It packs the paging arguments and current sort into
		/// DataLoadArguments, executes DataLoadCommand with them, and returns the Data the command
		/// set, or null if it set none.
		/// </summary>
		IEnumerable DataSource_OnSelect(object sender, DataSourceSelectArguments arguments)
		{
			if (DataLoadCommand == null)
				throw new NullReferenceException("DataLoadCommand cannot be null.");

			var e = new DataLoadArguments(this, arguments, SortExpression, SortDirection);

			DataLoadCommand.Execute(e);

			return e.Data;
		}
		#endregion

		#region GridView Sorting,Paging Helpers
		/// <summary>
		/// The parameter must be a GridViewSortEventArgs; anything else throws
		/// InvalidCastException.
		/// </summary>
		private void GridView_Sorting(object parameter)
		{
			GridViewSortEventArgs e = (GridViewSortEventArgs)parameter;
			this.Sort(e.SortExpression, e.SortDirection);
		}

		/// <summary>
		/// The parameter must be a GridViewPageEventArgs; its NewPageIndex goes to ChangePage.
		/// </summary>
		private void GridView_PageIndexChanging(object parameter)
		{
			GridViewPageEventArgs e = (GridViewPageEventArgs)parameter;
			this.ChangePage(e.NewPageIndex);
		}
		#endregion
	}
}
