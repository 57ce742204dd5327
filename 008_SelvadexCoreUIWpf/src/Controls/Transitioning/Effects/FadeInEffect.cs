/*
 * Opening effect that makes the element Visible at once and then animates its opacity to 1 over
 * Duration. Setup first aligns the opacity with the current visibility. The base class then builds
 * the storyboard from CreateAnimations and adds it to the trigger's enter actions.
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
    public class FadeInEffect : SimpleTimingOpeningTransitionEffect
    {
        public FadeInEffect() { }
        public FadeInEffect(Duration duration) : base(duration) { }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            // A hidden element starts fully transparent, so it fades in instead of showing at full
            // opacity for a frame when it becomes visible. An element that is already visible
            // stays at 1.
            element.Opacity = element.Visibility == Visibility.Visible ? 1 : 0;
            base.SetupDataTrigger(transitionTrigger, dataTrigger, element);
        }

        protected override IEnumerable<System.Windows.Media.Animation.Timeline> CreateAnimations(FrameworkElement element)
        {
            // Only a To value is set, so the fade runs from the current opacity. For example, it
            // starts at 0.4 if a fade-out was cut short there.
            var animation = new DoubleAnimation(1, Duration);
            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));

            var visible = new ObjectAnimationUsingKeyFrames();
            // The key frame at time zero switches visibility before any fading happens, so the
            // rising opacity can be seen from the start.
            visible.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(new System.TimeSpan(0, 0, 0))));
            Storyboard.SetTarget(visible, element);
            Storyboard.SetTargetProperty(visible, new PropertyPath(UIElement.VisibilityProperty));

            return new System.Windows.Media.Animation.Timeline[] { visible, animation };
        }
    }
}
