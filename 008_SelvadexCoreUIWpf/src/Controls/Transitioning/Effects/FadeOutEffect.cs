/*
 * Closing effect that animates opacity to 0 over Duration and then sets Visibility to Hidden.
 * Setup aligns the starting opacity with the current visibility. The base class adds the
 * storyboard to the trigger's exit actions, so this plays when the watched property leaves the
 * trigger value.
 */
using System.Collections.Generic;
using System.Windows;
using Duration = System.Windows.Duration;
using DoubleAnimation = System.Windows.Media.Animation.DoubleAnimation;
using ObjectAnimationUsingKeyFrames = System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames;
using DiscreteObjectKeyFrame = System.Windows.Media.Animation.DiscreteObjectKeyFrame;
using KeyTime = System.Windows.Media.Animation.KeyTime;
using Storyboard = System.Windows.Media.Animation.Storyboard;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public class FadeOutEffect : SimpleTimingClosingTransitionEffect
    {
        public FadeOutEffect() { }
        public FadeOutEffect(Duration duration) : base(duration) { }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            element.Opacity = element.Visibility == Visibility.Visible ? 1 : 0;
            base.SetupDataTrigger(transitionTrigger, dataTrigger, element);
        }

        protected override IEnumerable<System.Windows.Media.Animation.Timeline> CreateAnimations(FrameworkElement element)
        {
            // This animates from the current opacity, so an interrupted fade-in fades out from
            // wherever it stopped.
            var animation = new DoubleAnimation(0, Duration);
            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));

            var hide = new ObjectAnimationUsingKeyFrames();
            // The element is hidden only when the fade ends. Hidden keeps its layout space, unlike
            // Collapsed. Duration must hold a TimeSpan, because Duration.TimeSpan throws for
            // Automatic or Forever.
            hide.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Hidden, KeyTime.FromTimeSpan(Duration.TimeSpan)));
            Storyboard.SetTarget(hide, element);
            Storyboard.SetTargetProperty(hide, new PropertyPath(UIElement.VisibilityProperty));

            return new System.Windows.Media.Animation.Timeline[]{animation, hide};
        }
    }
}
