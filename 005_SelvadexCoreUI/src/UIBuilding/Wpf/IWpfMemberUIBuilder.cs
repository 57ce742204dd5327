namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System.Windows;
    using System.Windows.Data;
    using BindingStrategies;

    public interface IWpfMemberUIBuilder : IUIBuilder
    {
        object BindingSource { get; set; }
        IWpfMemberUIDecorator Decorator { get; set; }
        IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Returns the binding from the element that is used in builder for the source object (usually model object), if not set returns null
        /// </summary>
        Binding GetTargetBinding(UIElement element);

        /// <summary>
        /// Returns the binding expression that is used in builder for the source object (usually model object), if not set returns null
        /// </summary>
        BindingExpression GetTargetBindingExpression(UIElement element);
    }
}
