using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.UI.Controls.Web;
using Selvadex.Core.UI.Metadata;


namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Layout for entity, that is built using HTML content and not markup.
	/// </summary>
	public class EntityCustomLayout : IEntityUILayout
	{
		/// <summary>
		/// Initializes a new instance of EntityCustomLayout class.
		/// </summary>
		public EntityCustomLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of EntityCustomLayout class.
		/// </summary>
		/// <param name="mode">UI layout mode. Used to determine suffix of custom layout controls IDs.</param>
		public EntityCustomLayout(CustomLayoutMode mode)
		{
			Mode = mode;
		}

		/// <summary>
		/// UI layout mode. Used to determine suffix of custom layout controls IDs.
		/// </summary>
		public CustomLayoutMode Mode { get; set; }

		/// <summary>
		/// Gets a value indicating whether user interface for entity is built in memory.
		/// </summary>
		public bool IsBuilt
		{
			get { return isBuilt; }
		}

		/// <summary>
		/// Finds the label and value controls of each member (attributes displayType="Label" or "Value" and memberName)
		/// and attaches the member builders to them, or builds the member controls into them when Mode is Build.
		/// </summary>
		/// <param name="parent">Control holding the custom layout.</param>
		/// <param name="entityMetadata">Entity metadata.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns>Null.</returns>
		public object Build(object parent, EntityUIMetadata entityMetadata, EntityUIBuilder entityUIBuilder)
		{
			var parentControl = (Control)parent;

			foreach (MemberUIMetadata memberMetadata in entityMetadata.Members.Values) {
				BuildMember(parentControl, memberMetadata, entityUIBuilder.GetMemberLabelUIBuilder(memberMetadata), "Label");
				BuildMember(parentControl, memberMetadata, entityUIBuilder.GetMemberValueUIBuilder(memberMetadata), "Value");
			}

			isBuilt = true;
			return null;
		}

		private void BuildMember(Control parent, MemberUIMetadata memberMetadata, MemberUIBuilder memberUIBuilder, string controlType)
		{
			Control control = FindControl(parent, memberMetadata, controlType);

			if (control == null)
				return;

			if (Mode == CustomLayoutMode.Attach)
				memberUIBuilder.Attach(control);
			else
				memberUIBuilder.Build(control);
		}

		/// <summary>
		/// Searches for entity controls in specifier parent control and its children.
		/// </summary>
		/// <param name="parent">Parent control.</param>
		/// <param name="memberMetadata">Metadata of target entity member.</param>
		/// <param name="controlType">Type of control to find. Actual behavior of this method depends on the value of this parameter: 
		/// if System.Web.UI.WebControls.Label is specified, then Label instance for target entity member will be returned;
		/// if object UI builder of other type is specified, then default instance that is used to build UI for target entity member will be returned.</param>
		/// <returns>Entity control instance of found, Null - otherwise</returns>
		protected Control FindControl(Control parent, MemberUIMetadata memberMetadata, string controlType)
		{
			// This is a depth-first search in child order. It returns the first control whose
			// displayType and memberName attributes both match, or null when none does.
			foreach (Control c in parent.Controls) {
				var wc = c as WebControl;
				var uc = c as UserControl;

				AttributeCollection attributes = null;

				// Only WebControl and UserControl expose attributes here. Other controls are never
				// matched, but their children are still searched.
				if (wc != null)
					attributes = wc.Attributes;
				else if (uc != null)
					attributes = uc.Attributes;

				if (attributes != null && attributes["displayType"] == controlType) {
					string memberName = attributes["memberName"];

					if (memberMetadata.MemberName == memberName)
						return c;
				}

				// A nested EntityPanel can itself match, but its children are not searched, so
				// members inside a nested entity are not found from here.
				if (!(c is EntityPanel)) {
					var result = FindControl(c, memberMetadata, controlType);

					if (result != null)
						return result;
				}
			}

			return null;
		}

		private bool isBuilt;
	}
}
