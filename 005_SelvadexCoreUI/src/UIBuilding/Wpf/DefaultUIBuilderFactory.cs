/*
 * Chooses the WPF value builder for each member from its edit mode, list loader and type. It gives
 * that builder the default read-only strategy and the factory's shared binding strategy. It also
 * creates label builders that all carry one postfix.
 */
using System.Windows.Controls;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    /// <summary>
    /// DefaultUIBuilderFactory
    /// </summary>
    public class DefaultUIBuilderFactory : IUIBuilderFactory
    {
        /// <summary>
        /// Passed to every label builder. It is ":" unless another value is given to the
        /// constructor.
        /// </summary>
        protected string labelPostfix;

        public DefaultUIBuilderFactory() : this(":")
        {
        }

        public DefaultUIBuilderFactory(string labelPostfix)
        {
            this.labelPostfix = labelPostfix;
        }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        public virtual MemberUIBuilder CreateMemberValueUIBuilder(MemberUIMetadata memberMetadata)
        {
            var targetType = TypeUtils.GetTargetType(memberMetadata.MemberType);

            MemberUIBuilder builder;

            // The order of the checks matters. StaticText wins over everything else, then a list
            // loader, then the member type: a bool member in StaticText mode gets a TextBlock, and
            // a bool member with a ListItemsLoader gets a combo box.
            if (memberMetadata.GetCurrentEditMode() == MemberEditMode.StaticText)
            {
                builder = new DefaultMemberUIBuilder(memberMetadata);
            }
            else if (memberMetadata.ListItemsLoader != null)
            {
                // List<T> or collection type member
                builder = new ComboBoxMemberUIBuilder(memberMetadata);
            }
            else if (targetType == typeof(bool))
            {
                // Boolean type member
                builder = new CheckBoxMemberUIBuilder(memberMetadata);
            }
            else if (targetType == typeof(System.DateTime))
            {
                // DateTime type member
                builder = new DateBoxMemberUIBuilder(memberMetadata);
            }
            else
            {
                // default
                builder = new TextBoxMemberUIBuilder(memberMetadata);
            }

            // NOTE:
            // In wpf, set readonly style to TextBox/TextBlock by changing its "IsReadOnly" property 
            //
            builder.ReadOnlyControlStrategy = new DefaultReadOnlyControlStrategy();

            ((IWpfMemberUIBuilder)builder).BindingControlStrategy = BindingControlStrategy;

            // Every builder chosen above must implement IWpfMemberUIBuilder, or the cast before
            // this line throws InvalidCastException.
            return builder;
        }

        public virtual MemberUIBuilder CreateMemberLabelUIBuilder(MemberUIMetadata memberMetadata)
        {
            // Labels always use LabelMemberUIBuilder with this factory's postfix, whatever the
            // member's type or edit mode.
            return new LabelMemberUIBuilder(memberMetadata, labelPostfix);
        }

    }
}
