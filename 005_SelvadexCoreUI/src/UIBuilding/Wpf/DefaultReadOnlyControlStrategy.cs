/*
 * Applies or lifts read-only behaviour on a WPF control. Text boxes use their own IsReadOnly,
 * while any other control is removed from tab order and from mouse hit testing. In every case a
 * property that already carries a binding is left untouched.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    public class DefaultReadOnlyControlStrategy : IReadOnlyControlStrategy
    {
        /// <summary>
        /// A subclass can override this method to change the rule for particular control types.
        /// </summary>
        public virtual void ApplyReadOnly(object control, bool isReadOnly)
        {
            if (control is TextBoxBase)
            {
                var binding = BindingOperations.GetBinding((TextBoxBase)control, TextBoxBase.IsReadOnlyProperty);
                if (binding == null)
                {
                    var textBox = (TextBoxBase)control;
                    // A read-only text box still takes focus and lets text be selected, unlike the
                    // tab and hit-test handling below.
                    textBox.IsReadOnly = isReadOnly;
                }
            }
            else
            {
                // For non-text controls the tab stop is turned off when read-only. Any UIElement
                // also stops receiving mouse input through hit testing.
                if (control is Control)
                {
                    var binding = BindingOperations.GetBinding((Control)control, Control.IsTabStopProperty);
                    if (binding == null)
                    {
                        var descendant = (Control)control;
                        descendant.IsTabStop = !isReadOnly;
                    }
                }
                if (control is UIElement)
                {
                    var binding = BindingOperations.GetBinding((UIElement)control, UIElement.IsHitTestVisibleProperty);
                    if (binding == null)
                    {
                        var descendant = (UIElement)control;
                        descendant.IsHitTestVisible = !isReadOnly;
                    }
                }
            }
        }
    }
}
