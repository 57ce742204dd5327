using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.Utils;


namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Builder of label Web controls for entity members.
	/// </summary>
	public class LabelMemberUIBuilder : MemberUIBuilder
	{
		/// <summary>
		/// Initializes a new instance of the LabelMemberBuilder class.
		/// </summary>
		/// <param name="memberMetadata">Metadata of target entity member.</param>
		public LabelMemberUIBuilder(MemberUIMetadata memberMetadata)
			: this(memberMetadata, ":")
		{
		}

		/// <summary>
		/// Initializes a new instance of the LabelMemberBuilder class.
		/// </summary>
		/// <param name="memberMetadata">Metadata of target entity member.</param>
		/// <param name="labelPostfix">Label postfix that is used next to etity member caption in the build process.</param>
		public LabelMemberUIBuilder(MemberUIMetadata memberMetadata, string labelPostfix)
			: base(memberMetadata)
		{
			LabelPostfix = labelPostfix;
		}

		/// <summary>
		/// Gets or sets a label postfix that is used next to etity member caption in the build process.
		/// </summary>
		public string LabelPostfix { get; set; }

		/// <summary>
		/// Gets a System.Web.UI.WebControls.Label instance that has been built as UI controller for a target entity member.
		/// </summary>
		public override object Control
		{
			get { return label; }
		}

		/// <summary>
		/// Gets a value indicating whether UI control for target entity member has already been built.
		/// </summary>
		public override bool IsBuilt
		{
			get { return label != null; }
		}

		/// <summary>
		/// Builds UI control for target entity member.
		/// </summary>
		/// <param name="parent">Parent System.Web.UI.Control instance to associate builded UI labels with.</param>
		/// <returns>System.Web.UI.WebControls.Label instance.</returns>
		[Assert]
		public override object Build(object parent)
		{
			// The cast throws InvalidCastException when parent is not a Control; no assertion
			// attribute guards this parameter.
			var parentControl = (Control)parent;

			// Create Label contorl and add it to parent Web Control
			label = new Label();
			// With no ID, entity type Shop.Order and member Total, this gives
			// "Shop_Order_Total_label". The "_label" suffix keeps it apart from the value control,
			// whose ID is built from the same parts without it.
			label.ID = string.Format("{0}{1}_{2}_label",
				string.IsNullOrEmpty(ID) ? "" : ID + "_",
				MemberMetadata.EntityMetadata.EntityType.FullName, 
				MemberMetadata.MemberName)
				.Replace(".", "_");

			// The caption text is recomputed from metadata on every Build, Attach and Refresh, so
			// it need not travel in view state.
			label.EnableViewState = false;
			// A null postfix formats as empty, so the caption is shown alone.
			label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
			label.Visible = MemberMetadata.Visible;
			
			// A new Label has no CSS classes, so Build only adds them. Attach and Refresh also
			// remove them, because an existing control may already carry them.
			if (SpecifyRequiredStyle)
				label.CssClass = label.CssClass.AddAttr("Required");

			// Any mode other than Editable, not only Disabled, marks the caption NonEditable.
			if (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable)
				label.CssClass = label.CssClass.AddAttr("NonEditable");

			parentControl.Controls.Add(label);

			return label;
		}

		/// <summary>
		/// Associates source UI control with target entity property.
		/// </summary>
		/// <param name="control">Source UI control.</param>
		[Assert]
		public override void Attach([AssertInstanceOf(typeof(Label))][AssertNotNull]object control)
		{
			label = (Label)control;
			label.EnableViewState = false;
			label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
			label.Visible = MemberMetadata.Visible;

			if (SpecifyRequiredStyle) {
				label.CssClass = label.CssClass.AddAttr("Required");
			} else {
				label.CssClass = label.CssClass.RemoveAttr("Required");
			}

			if (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable)
				label.CssClass = label.CssClass.AddAttr("NonEditable");
			else
				label.CssClass = label.CssClass.RemoveAttr("NonEditable");
		}

		/// <summary>
		/// Refreshes state of UI control.
		/// </summary>
		public override void Refresh()
		{
			// Refresh needs a prior Build or Attach.
			if (label == null)
				throw new UIBuildingException("Target UI control is not built.");

			label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
			label.Visible = MemberMetadata.Visible;

			if (SpecifyRequiredStyle) {
				label.CssClass = label.CssClass.AddAttr("Required");
			} else {
				label.CssClass = label.CssClass.RemoveAttr("Required");
			}

			if (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable)
				label.CssClass = label.CssClass.AddAttr("NonEditable");
			else
				label.CssClass = label.CssClass.RemoveAttr("NonEditable");
		}
		
		/// <summary>
		/// Loads target entity member value from UI control.
		/// </summary>
		/// <remarks>
		///	This methos is not supported by this builder.
		/// </remarks>
		protected override void LoadMemberValue()
		{
			// Captions carry no member value, so both value methods always throw.
			throw new NotSupportedException(string.Format("LoadMemberValue() is not supported for {0} instance.", GetType().Name));
		}

		/// <summary>
		/// Sets target entity member value to UI control.
		/// </summary>
		/// <remarks>
		///	This methos is not supported by this builder.
		/// </remarks>
		protected override void SetMemberValue()
		{
			throw new NotSupportedException(string.Format("SetMemberValue() is not supported for {0} instance.", GetType().Name));
		}
		
		/// <summary>
		/// Label Web control associated with target entity member.
		/// </summary>
		protected Label label;
	}
}
