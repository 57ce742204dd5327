/*
 * Builds, attaches and updates an ASP.NET CheckBox for one entity member, holding a bool member
 * value. Build creates the box and adds it to the parent, while Attach adopts a box created
 * elsewhere. One of them must run before Refresh, LoadMemberValue or SetMemberValue, which throw
 * UIBuildingException while the box field is null. Each of Build, Attach and Refresh takes
 * Enabled, Visible, the caption text and the Required CSS class from MemberMetadata and
 * SpecifyRequiredStyle.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;

namespace Selvadex.Core.UI.UIBuilding.Web
{
    public class CheckBoxMemberUIBuilder : MemberUIBuilder
    {
        /// <summary>
        /// Null until Build or Attach runs; IsBuilt and the null checks below depend on that.
        /// </summary>
        protected CheckBox checkBox;

        public CheckBoxMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }

        public override object Control
        {
            get { return checkBox; }
        }

        public override bool IsBuilt
        {
            get { return checkBox != null; }
        }

        [Assert]
        public override object Build([AssertInstanceOf(typeof(Control)), AssertNotNull] object parent)
        {
            var parentControl = (Control)parent;
            checkBox = new CheckBox();
            // Dots become underscores in the ID. For example, with an empty ID, an entity type
            // Shop.Order and member Paid the result is Shop_Order_Paid, and with ID grid it is
            // grid_Shop_Order_Paid.
            checkBox.ID =
                string.Format("{0}{1}_{2}",
                    string.IsNullOrEmpty(ID) ? "" : ID + "_",
                    MemberMetadata.EntityMetadata.EntityType.FullName,
                    MemberMetadata.MemberName
                    ).Replace(".", "_");
            parentControl.Controls.Add(checkBox);
            // Only the Disabled edit mode turns the box off; every other mode leaves it enabled.
            checkBox.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            checkBox.Visible = MemberMetadata.Visible;
            checkBox.Text = MemberMetadata.Caption;
            if (SpecifyRequiredStyle)
            {
                checkBox.CssClass += " Required";
                checkBox.CssClass.Trim();
            }
            return checkBox;
        }

        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(CheckBox))] object control)
        {
            checkBox = (CheckBox)control;
            checkBox.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            checkBox.Visible = MemberMetadata.Visible;
            checkBox.Text = MemberMetadata.Caption;
            if (SpecifyRequiredStyle)
            {
                checkBox.CssClass += " Required";
                checkBox.CssClass.Trim();
            }
        }

        public override void Refresh()
        {
            if (checkBox == null) throw new UIBuildingException("Target UI control is not built.");
            checkBox.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            checkBox.Visible = MemberMetadata.Visible;
            checkBox.Text = MemberMetadata.Caption;
            // The Contains check keeps repeated refreshes from appending the class a second time.
            if (SpecifyRequiredStyle && !checkBox.CssClass.Contains(" Required"))
            {
                checkBox.CssClass += " Required";
            }
            if (!SpecifyRequiredStyle && checkBox.CssClass.Contains(" Required"))
            {
                checkBox.CssClass = checkBox.CssClass.Replace("Required", "");
            }
            checkBox.CssClass.Trim();
        }

        protected override void LoadMemberValue()
        {
            if (checkBox == null) throw new UIBuildingException("Target UI control is not built.");
            value = checkBox.Checked;
        }

        protected override void SetMemberValue()
        {
            if (checkBox == null) throw new UIBuildingException("Target UI control is not built.");
            // A null value unchecks the box. Any other value is cast to bool, so a non-bool value
            // throws InvalidCastException.
            checkBox.Checked = value != null && (bool) value;
        }
    }
}
