using Selvadex.Core.UI.Metadata;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Default implementation of Web user interface builder factory.
	/// </summary>
	public class DefaultUIBuilderFactory : IUIBuilderFactory
	{
		/// <summary>
		/// Initializes a new instance of the DefaultUIBuilderFactory class.
		/// </summary>
		public DefaultUIBuilderFactory() : this(":") { }

		/// <summary>
		/// Initializes a new instance of the DefaultUIBuilderFactory class.
		/// </summary>
		/// <param name="labelPostfix">Label postfix used in member Web UI control builders.</param>
		public DefaultUIBuilderFactory(string labelPostfix)
		{
			// Passed unchanged to every label builder. The default ":" turns the caption "Name"
			// into "Name:".
			this.labelPostfix = labelPostfix;
		}

		/// <summary>
		/// Creates Web UI control builder to build UI for entity member value.
		/// </summary>
		/// <param name="memberMetadata">Entity member metadata.</param>
		/// <returns>MemberUIBuilder instance or null, if no builder could be created for specified entity member metadata.</returns>
		public virtual MemberUIBuilder CreateMemberValueUIBuilder(MemberUIMetadata memberMetadata)
		{
			// If member is marked as StaticText, use DefaultMemberUIBuilder
			if (memberMetadata.GetCurrentEditMode() == MemberEditMode.StaticText)
				return new DefaultMemberUIBuilder(memberMetadata);

			// If list items are specified, user comboboxes
			if (memberMetadata.ListItemsLoader != null)
			{
				// A list loader takes precedence over the Boolean check below, so a Boolean member
				// with list items gets a combo box. StaticText overrides both.
				return new ComboBoxMemberUIBuilder(memberMetadata);
			}

            // If Boolean
            if (memberMetadata.MemberType.GetTargetType() == typeof(bool))
            {
                return new CheckBoxMemberUIBuilder(memberMetadata);
            }

			// If no any way to determine what type of member we are dealing with, use default type - TextBoxMemberUIBuilder
			return new TextBoxMemberUIBuilder(memberMetadata);
		}

		/// <summary>
		/// Creates Web UI control builder to build UI for entity member label.
		/// </summary>
		/// <param name="memberMetadata">Entity member metadata.</param>
		/// <returns>LabelMemberUIBuilder instance.</returns>
		public virtual MemberUIBuilder CreateMemberLabelUIBuilder(MemberUIMetadata memberMetadata)
		{
			return new LabelMemberUIBuilder(memberMetadata, labelPostfix);
		}

		/// <summary>
		/// Label postfix used in member Web UI control builders.
		/// </summary>
		protected string labelPostfix;
	}
}
