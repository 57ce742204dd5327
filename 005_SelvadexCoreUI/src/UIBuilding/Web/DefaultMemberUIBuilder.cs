using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.Utils;


namespace Selvadex.Core.UI.UIBuilding.Web
{
	
	/// <summary>
	/// Default Web control builder for entity member value.
	/// </summary>
	public class DefaultMemberUIBuilder : MemberUIBuilder
	{
		/// <summary>
		/// Initializes a new instance of the DefaultMemberBuilder class.
		/// </summary>
		/// <param name="memberMetadata">Metadata of target entity member.</param>
		public DefaultMemberUIBuilder(MemberUIMetadata memberMetadata) : base(memberMetadata) { }

		/// <summary>
		/// Gets a <c>System.Web.UI.WebControl.Label</c> instance that has been built as UI controller for a target entity member.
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
			var parentControl = (Control)parent;

			// Create Label contorl and add it to parent Web Control
			label = new Label();
			// Read-only display of the member value, chosen by the factory for StaticText members.
			// The ID follows the text box scheme, without the caption's "_label" suffix.
			label.ID = string.Format("{0}{1}_{2}",
				string.IsNullOrEmpty(ID) ? "" : ID + "_",
				MemberMetadata.EntityMetadata.EntityType.FullName,
				MemberMetadata.MemberName)
				.Replace(".", "_");

			// Unlike the caption label, view state is not turned off here, so text set by
			// SetMemberValue survives postback and LoadMemberValue can parse it back.
			label.Visible = MemberMetadata.Visible;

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

			// Attach and Refresh sync only visibility; the text changes only through
			// SetMemberValue.
			label.Visible = MemberMetadata.Visible;
		}
		
		/// <summary>
		/// Refreshes state of UI control.
		/// </summary>
		public override void Refresh()
		{
			if (label == null)
				throw new UIBuildingException("Target UI control is not built.");

			label.Visible = MemberMetadata.Visible;
		}
		
		/// <summary>
		/// Loads target entity member value from UI control.
		/// </summary>
		protected override void LoadMemberValue()
		{
			if (label == null)
				throw new UIBuildingException("Target UI control is not built.");

			// A Label is not posted by the browser, so this parses the text the server last set.
			value = MemberMetadata.ParseValue(HttpUtility.HtmlDecode(label.Text));
		}

		/// <summary>
		/// Sets target entity member value to UI control.
		/// </summary>
		protected override void SetMemberValue()
		{
			if (label == null)
				throw new UIBuildingException("Target UI control is not built.");

			label.Text = HttpUtility.HtmlEncode(MemberMetadata.FormatValue(value));
		}
		
		/// <summary>
		/// Label Web control associated with target entity member.
		/// </summary>
		protected Label label;
	}
}
