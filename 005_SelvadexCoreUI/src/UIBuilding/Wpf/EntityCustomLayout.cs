/*
 * Wires the existing controls of a hand-made WPF layout to an entity's member builders instead of
 * creating new controls. For each member, Build walks the logical tree under the target
 * ContentControl's content and collects every element that member's builder recognises. It then
 * calls Attach on that builder for each match. The walk never descends into EntityContentControl
 * elements, so nested entity views keep their own members. A label builder matches TextBlocks
 * whose Tag is the member metadata; other builders match elements whose binding path names the
 * member.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Controls.Wpf;
    using Selvadex.Core.UI.Metadata;

    public class EntityCustomLayout : IEntityUILayout
    {
        #region IEntityUILayout Members

        /// <summary>
        /// Set only at the end of Build, after every member has been searched; nothing in the class
        /// resets it.
        /// </summary>
        private bool isBuilt = false;

        public bool IsBuilt
        {
            get { return isBuilt; }
        }

        [Log]
        [Assert]
        public object Build(
            [AssertInstanceOf(typeof(UIElement))]
            [AssertNotNull]
            object target,
            [AssertNotNull]
            EntityUIMetadata entityMetadata,
            [AssertNotNull]
            EntityUIBuilder entityUIBuilder)
        {
            IList<UIElement> controls = new List<UIElement>();

            // The first member is searched and attached before the loop, and the rest follow
            // through Skip(1); a member with no matching control simply gets no Attach call.
            FindControl(((ContentControl)target).Content as UIElement, entityUIBuilder.EntityMetadata.Members.Values.First(), entityUIBuilder.GetMemberValueUIBuilder(entityUIBuilder.EntityMetadata.Members.Values.First()) as IWpfMemberUIBuilder, controls);

            foreach (UIElement control in controls)
            {
                entityUIBuilder.GetMemberValueUIBuilder(entityUIBuilder.EntityMetadata.Members.Values.First()).Attach(control);
            }

            foreach (var memberMetadata in entityUIBuilder.EntityMetadata.Members.Values.Skip(1))
            {
                controls = new List<UIElement>();

                FindControl(((ContentControl)target).Content as UIElement, memberMetadata, entityUIBuilder.GetMemberValueUIBuilder(memberMetadata) as IWpfMemberUIBuilder, controls);

                if (controls.Count == 0)
                {
                    continue;
                }

                foreach (UIElement control in controls)
                {
                    entityUIBuilder.GetMemberValueUIBuilder(memberMetadata).Attach(control);
                }
            }
            isBuilt = true;
            // The layout only attaches to controls that already exist, so there is no new element
            // to return.
            return null;
        }

        #endregion

        protected void FindControl(UIElement parent, MemberUIMetadata memberMetadata, IWpfMemberUIBuilder memberUIBuilder, IList<UIElement> controls)
        {
            // The recursion continues below every UIElement child, even after a match, so one
            // member can be attached to several controls.
            foreach (object control in LogicalTreeHelper.GetChildren(parent))
            {
                if (control is UIElement && !(control is EntityContentControl))
                {
                    // Matching on the Tag lets a label builder find a TextBlock whose Text is a
                    // plain caption rather than a binding.
                    if (memberUIBuilder is LabelMemberUIBuilder && control is TextBlock &&
                        ((TextBlock)control).Tag == memberMetadata)
                    {
                        controls.Add((UIElement)control);
                    }
                    else
                    {
                        // Each builder decides which property's binding counts;
                        // TextBoxMemberUIBuilder, for example, returns null for anything that is
                        // not a TextBox.
                        Binding controlBinding = memberUIBuilder.GetTargetBinding((UIElement)control);

                        if (controlBinding != null && MatchMemberName(memberMetadata, controlBinding))
                        {
                            controls.Add((UIElement) control);
                        }
                    }
                    FindControl((UIElement) control, memberMetadata, memberUIBuilder, controls);
                }
            }
        }

        protected bool MatchMemberName(MemberUIMetadata memberMetadata, Binding binding)
        {
            if (binding.Path == null)
                return false;

            // An exact path match wins. Otherwise a dotted path is compared after its first
            // segment, so "Item.Name" matches member "Name" and "Item.Address.City" matches
            // "Address.City". A single-segment path like "Title" compared with member "Name" fails
            // at the split check.
            if (binding.Path.Path == memberMetadata.MemberName)
                return true;

            if (binding.Path.Path.Split(new char[] { '.' }).Length <= 1)
                return false;

            return binding.Path.Path.Substring(binding.Path.Path.IndexOf('.') + 1) == memberMetadata.MemberName;
        }
    }
}
