/*
 * Root type for effects, each of which attaches its storyboard to a DataTrigger for one element.
 */
using System.Windows;
namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public abstract class TransitionEffect
    {
        /// <summary>
        /// Attached property that stores the ScaleTransform a zoom effect inserted into an
        /// element's render transform. ZoomInEffect and ZoomOutEffect both read it, so they animate
        /// the same transform instead of each adding one.
        /// </summary>
        protected static readonly DependencyProperty TransitionEffectScaleTransformProperty = DependencyProperty.RegisterAttached(
            "TransitionEffectScaleTransform", typeof(System.Windows.Media.ScaleTransform), typeof(TransitionEffect), new FrameworkPropertyMetadata());


        public abstract void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element);

        protected static System.Windows.Media.ScaleTransform GetTransitionEffectScaleTransform(DependencyObject obj)
        {
            return (System.Windows.Media.ScaleTransform)obj.GetValue(TransitionEffectScaleTransformProperty);
        }

        protected static void SetTransitionEffectScaleTransform(DependencyObject obj, System.Windows.Media.ScaleTransform value)
        {
            obj.SetValue(TransitionEffectScaleTransformProperty, value);
        }
    }
}
