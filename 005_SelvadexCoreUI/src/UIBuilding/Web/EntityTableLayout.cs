using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.Utils;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Defines layout of entity UI controls. Entity members UI are grouped into the <c>System.Web.UI.WebControls.Table</c> container.
	/// </summary>
	public class EntityTableLayout : IEntityUILayout
	{
		/// <summary>
		/// Initializes a new instance of the EntityTableLayout class.
		/// </summary>
        public EntityTableLayout()
        {
        }

		/// <summary>
		/// Gets a value indicating whether user interface for entity is built in memory.
		/// </summary>
		public bool IsBuilt
		{
			get { return isBuilt; }
		}

		/// <summary>
		/// Builds the entity table: each member gets its label cell and value cell in the row and column its metadata names.
		/// </summary>
		/// <param name="parent">Parent control the table is added to.</param>
		/// <param name="entityMetadata">Entity metadata.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns><c>System.Web.UI.WebControls.Table</c> instance.</returns>
		[Assert]
		public object Build([AssertInstanceOf(typeof(Control))][AssertNotNull] object parent, [AssertNotNull] EntityUIMetadata entityMetadata, [AssertNotNull] EntityUIBuilder entityUIBuilder)
		{
			Table table = CreateTable();
			((Control)parent).Controls.Add(table);

			foreach (MemberUIMetadata memberMetadata in entityMetadata.Members.Values) {
				TableRow row = EnsureTableRow(table, memberMetadata);
				BuildCaptionControl(EnsureLabelTableCell(row, memberMetadata), memberMetadata, entityUIBuilder);
				BuildMemberControl(EnsureValueTableCell(row, memberMetadata), memberMetadata, entityUIBuilder);
			}

			isBuilt = true;
			return table;
		}

		/// <summary>
		/// Builds <c>System.Web.UI.Control</c> instance to host label of entity UI control. By default Label is hosted in <c>System.Web.UI.HtmlControls.HtmlTableCell</c>.
		/// However, Table or TableRow may be hosted, if Label is an only member of current row.
		/// </summary>
		/// <param name="parent"><c>System.Web.UI.WebControls.Table</c> instance where controls the host control will be added.</param>
		/// <param name="memberMetadata">Metadata of target entity member. EntityTableLayout.GetNextRow() and EntityTableLayout.GetNextColumn() are used to determine location in the <c>System.Web.UI.WebControsl.Table</c>.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns><c>System.Web.UI.WebControls.WebControl</c> instance.</returns>
		protected virtual Control BuildCaptionControl(WebControl parent, MemberUIMetadata memberMetadata, EntityUIBuilder entityUIBuilder)
		{
			// Throws InvalidCastException when the label builder returns something that is not a
			// Control.
			return (Control)entityUIBuilder.GetMemberLabelUIBuilder(memberMetadata).Build(parent);
		}

		/// <summary>
		/// Builds <c>System.Web.UI.WebControls.WebControl</c> instance to host editor of member value. By default editor is hosted in <c>System.Web.UI.HtmlControls.HtmlTableCell</c>.
		/// However, Table or TableRow may be hosted, if editor field is an only member of current row.
		/// </summary>
		/// <param name="parent"><c>System.Web.UI.WebControls.Table</c> instance where controls the host control will be added.</param>
		/// <param name="memberMetadata">Reference on entity member metatadata instanse, that is current UI element is bound to.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns><c>System.Web.UI.WebControls.WebControl</c> instance.</returns>
		protected virtual Control BuildMemberControl(WebControl parent, MemberUIMetadata memberMetadata, EntityUIBuilder entityUIBuilder)
		{
			return (Control)entityUIBuilder.GetMemberValueUIBuilder(memberMetadata).Build(parent);
		}

		/// <summary>
		/// Ensures that <c>System.Web.UI.WebControl.TableRow</c> instance in the specified <c>System.Web.UI.WebControls.Table</c> instance corresponds to the <c>Row</c> property of specified metadata instance.
		/// </summary>
		/// <param name="table"><c>System.Web.UI.WebControls.Table</c> instance.</param>
		/// <param name="memberMetadata">Entity member's metadata.</param>
		/// <returns><c>System.Web.UI.WebControls.TableRow</c> instance corresponding to the <c>Row</c> property of specified metadata instance.</returns>
		protected TableRow EnsureTableRow(Table table, MemberUIMetadata memberMetadata)
		{
			// A negative Row means no table position was assigned to this member.
			if (memberMetadata.Row < 0)
				throw new MemberUIMetadataException("Row value must be set in MemberUIMetadata to be used in EntityTableLayout.");

			// Pads the table with empty rows up to the requested index: Row 3 on an empty table
			// adds four rows and returns the last one. Every child of the table must be a TableRow
			// for the cast below.
			while (table.Controls.Count - 1 < memberMetadata.Row)
				table.Controls.Add(new TableRow());

			return (TableRow)table.Controls[memberMetadata.Row];
		}

		/// <summary>
		/// Ensures that <c>System.Web.UI.WebControl.TableCell</c> instance that hosts entity member label in the specified <c>System.Web.UI.WebControls.TableRow</c> instance corresponds to the <c>Row</c> property of specified metadata instance.
		/// </summary>
		/// <param name="row"><c>System.Web.UI.WebControls.TableRow</c> instance.</param>
		/// <param name="memberMetadata">Entity member's metadata.</param>
		/// <returns><c>System.Web.UI.WebControls.TableCell</c> instance corresponding to the <c>Row</c> property of specified metadata instance.</returns>
		protected TableCell EnsureLabelTableCell(TableRow row, MemberUIMetadata memberMetadata)
		{
			if (memberMetadata.Column < 0)
				throw new MemberUIMetadataException("Column value must be set in MemberUIMetadata to be used in EntityTableLayout.");

			// Each metadata column takes two cells, label first and value second: Column 2 uses
			// cells 4 and 5.
			int index = memberMetadata.Column * 2;

			// Missing cells before the index are created empty, so members can be placed in any
			// column order.
			while (row.Controls.Count - 1 < index)
				row.Controls.Add(new TableCell());

			return (TableCell)row.Controls[index];
		}

		/// <summary>
		/// Ensures that <c>System.Web.UI.WebControl.TableCell</c> instance that hosts entity member value in the specified <c>System.Web.UI.WebControls.TableRow</c> instance corresponds to the <c>Row</c> property of specified metadata instance.
		/// </summary>
		/// <param name="row"><c>System.Web.UI.WebControls.TableRow</c> instance.</param>
		/// <param name="memberMetadata">Entity member's metadata.</param>
		/// <returns><c>System.Web.UI.WebControls.TableCell</c> instance corresponding to the <c>Row</c> property of specified metadata instance.</returns>
		protected TableCell EnsureValueTableCell(TableRow row, MemberUIMetadata memberMetadata)
		{
			if (memberMetadata.Column < 0)
				throw new MemberUIMetadataException("Column value must be set in MemberUIMetadata to be used in EntityTableLayout.");

			// The value cell always sits directly right of its label cell.
			int index = memberMetadata.Column * 2 + 1;

			while (row.Controls.Count - 1 < index)
				row.Controls.Add(new TableCell());

			return (TableCell)row.Controls[index];
		}

		/// <summary>
		/// Creates an instance of <c>System.Web.UI.WebControls.Table</c> - entity UI container.
		/// </summary>
		/// <returns><c>System.Web.UI.WebControls.Table</c> instance.</returns>
		protected virtual Table CreateTable()
		{
			// With no padding or spacing on the table, any spacing has to come from CSS, such as
			// the LayoutTable class.
			return new Table() { CellPadding = 0, CellSpacing = 0, CssClass = "LayoutTable" };
		}

		private bool isBuilt;
	}
}
