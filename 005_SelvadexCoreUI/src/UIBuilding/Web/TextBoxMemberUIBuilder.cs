using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.Utils;


namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Web control builder for editing entity member value using <c>System.Web.UI.WebControls.Textbox</c> control.
	/// </summary>
	public class TextBoxMemberUIBuilder : MemberUIBuilder
	{
		/// <summary>
		/// Initializes a new instance of the TextBoxMemberBuilder class.
		/// </summary>
		/// <param name="memberMetadata">Metadata of target entity member.</param>
		/// <param name="singleLineMaxLength">Maximal length of entity texet member value for single line textbox.</param>
		public TextBoxMemberUIBuilder(MemberUIMetadata memberMetadata, int singleLineMaxLength = 1000)
			: base(memberMetadata)
		{
			// Lengths above this switch the box to multi-line; see Build.
			this.singleLineMaxLength = singleLineMaxLength;
		}

		/// <summary>
		/// Gets a <c>System.Web.UI.WebControl.TextBox</c> instance that has been built as UI controller for a target entity member.
		/// </summary>
		public override object Control
		{
			get { return textBox; }
		}

		/// <summary>
		/// Gets a value indicating whether UI control for target entity member has already been built.
		/// </summary>
		public override bool IsBuilt
		{
			get { return textBox != null; }
		}

		/// <summary>
		/// Builds UI control for target entity member.
		/// </summary>
		/// <param name="parent">Parent System.Web.UI.Control instance to associate builded UI labels with.</param>
		/// <returns>System.Web.UI.WebControls.TextBox instance.</returns>
		[Assert]
		public override object Build([AssertInstanceOf(typeof(Control))][AssertNotNull]object parent)
		{
			var parentControl = (Control)parent;

			textBox = new System.Web.UI.WebControls.TextBox();
			// Same ID scheme as the caption label but without the "_label" suffix, so both
			// controls can share one parent.
			textBox.ID = string.Format("{0}{1}_{2}",
				string.IsNullOrEmpty(ID) ? "" : ID + "_",
				MemberMetadata.EntityMetadata.EntityType.FullName,
				MemberMetadata.MemberName)
				.Replace(".", "_");

			parentControl.Controls.Add(textBox);
			// The box is read-only in every mode except Editable, but disabled only in Disabled.
			// Other non-editable modes stay enabled but read-only.
			textBox.ReadOnly = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable);
			textBox.Enabled = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled);
			textBox.Visible = MemberMetadata.Visible;
			
			if (SpecifyRequiredStyle)
				textBox.CssClass = textBox.CssClass.AddAttr("Required");

			// With the default limit of 1000, MaxLength 2000 gives a multi-line box with no
			// MaxLength set. MaxLength 50 gives a single line limited to 50, and 0 or less sets no
			// limit.
			if (MemberMetadata.MaxLength > singleLineMaxLength) {
				textBox.TextMode = TextBoxMode.MultiLine;
			} else if (MemberMetadata.MaxLength > 0) {
				textBox.MaxLength = MemberMetadata.MaxLength;
			}

			return textBox;
		}

		/// <summary>
		/// Associates source UI control with target entity property.
		/// </summary>
		/// <param name="control">Source UI control.</param>
		[Assert]
		public override void Attach([AssertInstanceOf(typeof(TextBox))][AssertNotNull]object control)
		{
			textBox = (System.Web.UI.WebControls.TextBox)control;
			textBox.ReadOnly = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable);
			textBox.Enabled = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled);
			textBox.Visible = MemberMetadata.Visible;
			
			// Attach and Refresh set only MaxLength and never change TextMode; the multi-line
			// switch happens only in Build.
			if (MemberMetadata.MaxLength > 0)
				textBox.MaxLength = MemberMetadata.MaxLength;

			if (SpecifyRequiredStyle) {
				textBox.CssClass = textBox.CssClass.AddAttr("Required");
			} else {
				textBox.CssClass = textBox.CssClass.RemoveAttr("Required");
			}
		}
		
		/// <summary>
		/// Refreshes state of UI control.
		/// </summary>
		public override void Refresh()
		{
			// Refresh needs a prior Build or Attach.
			if (textBox == null)
				throw new UIBuildingException("Target UI control is not built.");

			textBox.ReadOnly = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Editable);
			textBox.Enabled = (MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled);
			textBox.Visible = MemberMetadata.Visible;

			if (MemberMetadata.MaxLength > 0)
				textBox.MaxLength = MemberMetadata.MaxLength;

			if (SpecifyRequiredStyle) {
				textBox.CssClass = textBox.CssClass.AddAttr("Required");
			} else {
				textBox.CssClass = textBox.CssClass.RemoveAttr("Required");
			}
		}

		/// <summary>
		/// Loads target entity member value from UI control.
		/// </summary>
		protected override void LoadMemberValue()
		{
			if (textBox == null)
				throw new UIBuildingException("Target UI control is not built.");

			// The text is parsed through member metadata, the counterpart of FormatValue in
			// SetMemberValue.
			value = MemberMetadata.ParseValue(textBox.Text);
		}

		/// <summary>
		/// Sets target entity member value to UI control.
		/// </summary>
		protected override void SetMemberValue()
		{
			if (textBox == null)
				throw new UIBuildingException("Target UI control is not built.");

			textBox.Text = MemberMetadata.FormatValue(value);
		}

		/// <summary>
		/// TextBox Web control associated with target entity member.
		/// </summary>
		protected TextBox textBox;

		/// <summary>
		/// Maximal length of entity texet member value for single line textbox.
		/// </summary>
		protected int singleLineMaxLength;
	}
}
