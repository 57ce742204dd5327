/*
 * Opening effect that makes the element Visible and scales it around its centre up to full size
 * over Duration. Setup makes sure the RenderTransform is a TransformGroup. On first use it adds a
 * ScaleTransform and records it in the attached property that ZoomOutEffect also uses. The
 * starting scale is 1 for a visible element and OriginFactor otherwise. CreateAnimations looks up
 * the recorded transform, so it has to be stored before the base class builds the storyboard.
 */
using System.Windows;
using System.Windows.Media;
using Duration = System.Windows.Duration;
using DoubleAnimation = System.Windows.Media.Animation.DoubleAnimation;
using ObjectAnimationUsingKeyFrames = System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames;
using DiscreteObjectKeyFrame = System.Windows.Media.Animation.DiscreteObjectKeyFrame;
using KeyTime = System.Windows.Media.Animation.KeyTime;
using Storyboard = System.Windows.Media.Animation.Storyboard;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public class ZoomInEffect : SimpleTimingOpeningTransitionEffect
    {
        public ZoomInEffect() { }
        /// <summary>
        /// With this constructor, and with the parameterless one, OriginFactor is 0, so a hidden
        /// element grows from a point.
        /// </summary>
        public ZoomInEffect(Duration duration, double originFactor = 0) : base(duration) { OriginFactor = originFactor; }
        public ZoomInEffect(double originFactor) { OriginFactor = originFactor; }

        public double OriginFactor { get; set; }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            // Example: with OriginFactor 0.5, a hidden element starts at half size. A visible one
            // starts at 1, so setting up the trigger does not shrink it.
            var effectFactor = element.Visibility == Visibility.Visible ? 1d : OriginFactor;

            var transformGroup = element.RenderTransform as TransformGroup;
            // Any RenderTransform that is not a TransformGroup is replaced by an empty group, and
            // the earlier transform is dropped.
            if (transformGroup == null) { element.RenderTransform = transformGroup = new TransformGroup(); }

            var scaleTransform = GetTransitionEffectScaleTransform(element);
            // Only the first zoom effect set up on an element creates the transform. Later effects
            // reuse it and do not reset its scale.
            if (scaleTransform == null)
            {
                scaleTransform = new ScaleTransform { ScaleX = effectFactor, ScaleY = effectFactor };
                transformGroup.Children.Add(scaleTransform);
                element.RenderTransform = transformGroup;
                element.RenderTransformOrigin = new Point(0.5, 0.5);
                SetTransitionEffectScaleTransform(element, scaleTransform);
            }
            // This must follow the store above, because the storyboard built here looks the
            // transform up from the attached property.
            base.SetupDataTrigger(transitionTrigger, dataTrigger, element);
        }

        protected override System.Collections.Generic.IEnumerable<System.Windows.Media.Animation.Timeline> CreateAnimations(FrameworkElement element)
        {
            var scaleTransform = GetTransitionEffectScaleTransform(element);

            // With no From value, the scale grows from its current value, for example from the
            // point where an interrupted zoom-out left it.
            var animationX = new DoubleAnimation(1, Duration);
            Storyboard.SetTarget(animationX, scaleTransform);
            Storyboard.SetTargetProperty(animationX, new PropertyPath(ScaleTransform.ScaleXProperty));

            var animationY = new DoubleAnimation(1, Duration);
            Storyboard.SetTarget(animationY, scaleTransform);
            Storyboard.SetTargetProperty(animationY, new PropertyPath(ScaleTransform.ScaleYProperty));

            var visible = new ObjectAnimationUsingKeyFrames();
            visible.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(new System.TimeSpan(0, 0, 0))));
            Storyboard.SetTarget(visible, element);
            Storyboard.SetTargetProperty(visible, new PropertyPath(UIElement.VisibilityProperty));

            return new System.Windows.Media.Animation.Timeline[] { visible, animationX, animationY };
        }
    }
}
