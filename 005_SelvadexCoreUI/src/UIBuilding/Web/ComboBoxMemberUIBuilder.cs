/*
 * Builds and maintains an ASP.NET DropDownList for one entity member, with items supplied by the
 * metadata's ListItemsLoader when one is set. Build or Attach must run first, because Refresh,
 * LoadMemberValue and SetMemberValue throw UIBuildingException until the list exists. CreateItems
 * refills the list from the loader. The loader also decides AutoPostBack, whether items are
 * created on build or on refresh, and how the selected string is parsed into and formatted from
 * the member value. Without a loader the selected value is used as a raw string.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.UIBuilding.Web
{
    public class ComboBoxMemberUIBuilder : MemberUIBuilder
    {
        protected DropDownList dropDownList;

        public ComboBoxMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }

        public override object Control
        {
            get { return dropDownList; }
        }

        public override bool IsBuilt
        {
            get { return dropDownList != null; }
        }

        [Assert]
        public override object Build([AssertNotNull, AssertInstanceOf(typeof(Control))] object parent)
        {
            var parentControl = (Control)parent;
            dropDownList = new DropDownList();

            // Same ID scheme as the other web builders: an optional ID prefix, the entity type's
            // full name and the member name are joined by underscores, and dots are replaced.
            dropDownList.ID =
                string.Format("{0}{1}_{2}",
                    string.IsNullOrEmpty(ID) ? "" : ID + "_",
                    MemberMetadata.EntityMetadata.EntityType.FullName,
                    MemberMetadata.MemberName
                    ).Replace(".", "_");

            dropDownList.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            dropDownList.Visible = MemberMetadata.Visible;
            if (SpecifyRequiredStyle)
            {
                dropDownList.CssClass += " Required";
                dropDownList.CssClass.Trim();
            }
            // Without a loader no items are created here and AutoPostBack is left unchanged.
            if (MemberMetadata.ListItemsLoader != null)
            {
                dropDownList.AutoPostBack = MemberMetadata.ListItemsLoader.ActionOnSelection;
                if (MemberMetadata.ListItemsLoader.CreateItemsOnBuild)
                {
                    CreateItems();
                }
            }
            parentControl.Controls.Add(dropDownList);
            return dropDownList;
        }

        [Assert]
        public override void Attach([AssertInstanceOf(typeof(DropDownList)), AssertNotNull] object control)
        {
            dropDownList = (DropDownList)control;
            dropDownList.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            dropDownList.Visible = MemberMetadata.Visible;
            if (SpecifyRequiredStyle)
            {
                dropDownList.CssClass += " Required";
                dropDownList.CssClass.Trim();
            }
            if (MemberMetadata.ListItemsLoader != null)
            {
                dropDownList.AutoPostBack = MemberMetadata.ListItemsLoader.ActionOnSelection;
                // Items are created only on the first request; on a postback the list keeps the
                // items it already holds. dropDownList.Page is read only when CreateItemsOnBuild
                // is true, and in that case the control must already sit in a page.
                if (MemberMetadata.ListItemsLoader.CreateItemsOnBuild && !dropDownList.Page.IsPostBack)
                {
                    CreateItems();
                }
            }
        }

        public override void Refresh()
        {
            if (dropDownList == null) throw new UIBuildingException("Target UI control is not built.");
            dropDownList.Enabled = MemberMetadata.GetCurrentEditMode() != MemberEditMode.Disabled;
            dropDownList.Visible = MemberMetadata.Visible;
            if (SpecifyRequiredStyle && !dropDownList.CssClass.Contains(" Required"))
            {
                dropDownList.CssClass += " Required";
            }
            if (!SpecifyRequiredStyle && dropDownList.CssClass.Contains(" Required"))
            {
                dropDownList.CssClass = dropDownList.CssClass.Replace("Required", "");
            }
            dropDownList.CssClass.Trim();

            // Set to false when there is no loader, unlike Build and Attach, which leave
            // AutoPostBack untouched in that case.
            dropDownList.AutoPostBack = MemberMetadata.ListItemsLoader != null && MemberMetadata.ListItemsLoader.ActionOnSelection;
            if (MemberMetadata.ListItemsLoader != null && MemberMetadata.ListItemsLoader.CreateItemsOnRefresh)
            {
                // The selection is saved before CreateItems clears the items and restored
                // afterwards. If the refreshed items lack that value, the setter throws and the
                // selection is cleared instead.
                string selectedValue = dropDownList.SelectedValue;
                CreateItems();
                try
                {
                    dropDownList.SelectedValue = selectedValue;
                }
                catch
                {
                    dropDownList.SelectedValue = null;
                }
            }
        }

        protected override void LoadMemberValue()
        {
            if (dropDownList == null) throw new UIBuildingException("Target UI control is not built.");
            // With a loader, the selected string goes through ParseValue, so the member gets a
            // typed value rather than text.
            value = MemberMetadata.ListItemsLoader == null
                        ? dropDownList.SelectedValue
                        : MemberMetadata.ListItemsLoader.ParseValue(MemberMetadata, dropDownList.SelectedValue);
        }

        protected override void SetMemberValue()
        {
            if (dropDownList == null) throw new UIBuildingException("Target UI control is not built.");
            try
            {
                if (MemberMetadata.ListItemsLoader != null)
                {
                    dropDownList.SelectedValue = StringUtils.ToString(MemberMetadata.ListItemsLoader.FormatValue(MemberMetadata, value));
                }
                else
                {
                    dropDownList.SelectedValue = StringUtils.ToString(value);
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // Reached when the formatted value matches no item in the list. The selection is
                // cleared instead of the error propagating.
                dropDownList.SelectedValue = null;
            }
        }

        /// <summary>
        /// Needs a non-null ListItemsLoader and a current HttpContext, and replaces every item with
        /// a fresh load.
        /// </summary>
        protected void CreateItems()
        {
            dropDownList.Items.Clear();
            // Spaces in the text become non-breaking spaces (decoded from &nbsp;), so leading or
            // repeated spaces such as indentation are not collapsed when the option is rendered.
            // Values are turned into strings by StringUtils.ToString.
            foreach (Selvadex.Core.UI.Metadata.ListItemsLoading.ListItem listItem in MemberMetadata.ListItemsLoader.LoadItems(MemberMetadata))
                dropDownList.Items.Add(new System.Web.UI.WebControls.ListItem(listItem.Text.Replace(" ", HttpContext.Current.Server.HtmlDecode("&nbsp;")), StringUtils.ToString(listItem.Value)));
        }
    }
}
