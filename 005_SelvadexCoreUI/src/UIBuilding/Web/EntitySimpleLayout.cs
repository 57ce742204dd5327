using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Controls.Web;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.Utils;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.UI.UIBuilding.Web
{
	/// <summary>
	/// Defines simplest layout of entity UI controls. Layout of UI control is similar to <c>EntityTableLayout</c> except that no page elements used for layouting controls are present.
	/// Instead, entity UI control is built of s simple controls, that are direcly added to the parent of entity UI contorl. Entity members UI are grouped into the <c>System.Web.UI.WebControls.Table</c> container.
	/// </summary>
	public class EntitySimpleLayout : IEntityUILayout
	{
		/// <summary>
		/// Initializes a new instance of the EntitySimpleLayout class.
		/// </summary>
		public EntitySimpleLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the EntitySimpleLayout class.
		/// </summary>
		/// <param name="tableCssClass">Table CSS class.</param>
		public EntitySimpleLayout(string tableCssClass)
		{
			TableCssClass = tableCssClass;
		}

		/// <summary>
		/// Gets or sets CSS class of the table.
		/// </summary>
		public string TableCssClass { get; set; }

		/// <summary>
		/// Gets a value indicating whether user interface for entity is built in memory.
		/// </summary>
		public bool IsBuilt
		{
			get { return isBuilt; }
		}

		/// <summary>
		/// Builds caption and value controls of each entity member directly into the parent control.
		/// </summary>
		/// <param name="parent">Parent <c>System.Web.UI.WebControls.WebControl</c>.</param>
		/// <param name="entityMetadata">Entity metadata.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns>Null.</returns>
		[Assert]
		public object Build([AssertInstanceOf(typeof(WebControl))][AssertNotNull] object parent, [AssertNotNull] EntityUIMetadata entityMetadata, [AssertNotNull] EntityUIBuilder entityUIBuilder)
		{
			var parentControl = (WebControl)parent;

			foreach (MemberUIMetadata memberMetadata in entityMetadata.Members.Values) {
				BuildCaptionControl(parentControl, memberMetadata, entityUIBuilder);
				BuildMemberControl(parentControl, memberMetadata, entityUIBuilder);
			}

			isBuilt = true;
			return null;
		}

		/// <summary>
		/// Builds caption <c>System.Web.UI.WebControls.WebControl</c> instance that is a Label by default.
		/// </summary>
		/// <param name="parent">Parent control to add built controls to. Parent can be <c>System.Web.UI.WebControls.Table</c> instance (and is created by <c>BuildEntityContainerControl()</c> or <c>System.Web.UI.WebControls.TableRow</c>.</param>
		/// <param name="memberMetadata">Reference on entity member metatadata instanse, that is current UI element is bound to.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns><c>System.Web.UI.WebControls.WebControl</c> instance.</returns>
		protected virtual WebControl BuildCaptionControl(WebControl parent, MemberUIMetadata memberMetadata, EntityUIBuilder entityUIBuilder)
		{
			// A direct cast: throws InvalidCastException when the label builder does not return a
			// WebControl.
			return (WebControl)entityUIBuilder.GetMemberLabelUIBuilder(memberMetadata).Build(parent);
		}

		/// <summary>
		/// Builds <c>System.Web.UI.WebControls.WebControl</c> instance to host editor of member value. In complex UI Layout scheme can be an instance of <c>System.Web.UI.WebControls.TableRow</c> contorl, for example.
		/// </summary>
		/// <param name="parent">Parent control to add built controls to. Parent can be <c>System.Web.UI.WebControls.Table</c> instance (and is created by <c>BuildEntityContainerControl()</c> or <c>System.Web.UI.WebControls.TableRow</c>.</param>
		/// <param name="memberMetadata">Reference on entity member metatadata instanse, that is current UI element is bound to.</param>
		/// <param name="entityUIBuilder"><c>UIBuilding.EntityUIBuilder</c> instance that is constructing entity UI.</param>
		/// <returns><c>System.Web.UI.WebControls.WebControl</c> instance.</returns>
		protected virtual WebControl BuildMemberControl(WebControl parent, MemberUIMetadata memberMetadata, EntityUIBuilder entityUIBuilder)
		{
			// Uses "as" rather than a cast, so a value builder that returns a non-WebControl
			// yields null here instead of throwing. Callers must allow for a null result.
			return entityUIBuilder.GetMemberValueUIBuilder(memberMetadata).Build(parent) as WebControl;
		}

		private bool isBuilt;
	}
}
