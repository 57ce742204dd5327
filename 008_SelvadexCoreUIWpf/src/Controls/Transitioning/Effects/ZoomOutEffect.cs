/*
 * Closing effect that shrinks the element around its centre to OriginFactor over Duration and then
 * hides it. Setup uses the same TransformGroup and shared ScaleTransform as ZoomInEffect. The
 * transform is created only if neither effect has made one for this element, so both animate one
 * transform. The base class adds the storyboard to the exit actions, so it plays when the watched
 * property leaves the trigger value.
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
    public class ZoomOutEffect : SimpleTimingClosingTransitionEffect
    {
        public ZoomOutEffect() { }
        /// <summary>
        /// With this constructor, and with the parameterless one, OriginFactor is 0, so the element
        /// shrinks to a point before it is hidden.
        /// </summary>
        public ZoomOutEffect(Duration duration, double originFactor = 0) : base(duration) { OriginFactor = originFactor; }
        public ZoomOutEffect(double originFactor) { OriginFactor = originFactor; }

        public double OriginFactor { get; set; }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            // Example: a hidden element with OriginFactor 0.5 starts at half size, so a later
            // zoom-in grows it from there. A visible element starts at 1.
            var effectFactor = element.Visibility == Visibility.Visible ? 1d : OriginFactor;

            var transformGroup = element.RenderTransform as TransformGroup;
            // Any RenderTransform that is not a TransformGroup is replaced by an empty group, and
            // the earlier transform is dropped.
            if (transformGroup == null) { element.RenderTransform = transformGroup = new TransformGroup(); }

            var scaleTransform = GetTransitionEffectScaleTransform(element);
            // If ZoomInEffect already set up this element, its transform is reused and its
            // starting scale stays as it is.
            if (scaleTransform == null)
            {
                scaleTransform = new ScaleTransform{ ScaleX = effectFactor, ScaleY = effectFactor};
                transformGroup.Children.Add(scaleTransform);
                element.RenderTransform = transformGroup;
                element.RenderTransformOrigin = new Point(0.5, 0.5);
                SetTransitionEffectScaleTransform(element, scaleTransform);
            }
            // This must follow the store above, because CreateAnimations reads the transform from
            // the attached property.
            base.SetupDataTrigger(transitionTrigger, dataTrigger, element);
        }

        protected override System.Collections.Generic.IEnumerable<System.Windows.Media.Animation.Timeline> CreateAnimations(FrameworkElement element)
        {
            var scaleTransform = GetTransitionEffectScaleTransform(element);

            // The shrink runs from the current scale to OriginFactor. With 0.5, as the preset
            // uses, the element ends at half size. The scale stays there after the hide until a
            // zoom-in animates it back.
            var animationX = new DoubleAnimation(OriginFactor, Duration);
            Storyboard.SetTarget(animationX, scaleTransform);
            Storyboard.SetTargetProperty(animationX, new PropertyPath(ScaleTransform.ScaleXProperty));

            var animationY = new DoubleAnimation(OriginFactor, Duration);
            Storyboard.SetTarget(animationY, scaleTransform);
            Storyboard.SetTargetProperty(animationY, new PropertyPath(ScaleTransform.ScaleYProperty));

            var hide = new ObjectAnimationUsingKeyFrames();
            // The element is hidden only when the shrink has finished. Duration must hold a
            // TimeSpan, because Duration.TimeSpan throws for Automatic or Forever.
            hide.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Hidden, KeyTime.FromTimeSpan(Duration.TimeSpan)));
            Storyboard.SetTarget(hide, element);
            Storyboard.SetTargetProperty(hide, new PropertyPath(UIElement.VisibilityProperty));

            return new System.Windows.Media.Animation.Timeline[]{animationX, animationY, hide};
        }
    }
}
