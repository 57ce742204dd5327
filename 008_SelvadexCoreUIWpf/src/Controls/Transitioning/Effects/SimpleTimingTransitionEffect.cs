/*
 * Holds the effect's Duration, which defaults to 200 ms, and wraps the timelines from
 * CreateAnimations into one BeginStoryboard action. The opening and closing subclasses decide
 * whether that action runs on enter or on exit.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public abstract class SimpleTimingTransitionEffect : TransitionEffect
    {
        protected SimpleTimingTransitionEffect()
        {
            Duration = new Duration(TimeSpan.FromMilliseconds(200));
        }

        protected SimpleTimingTransitionEffect(Duration duration)
        {
            Duration = duration;
        }

        public Duration Duration { get; set; }

        protected virtual TriggerAction CreateStoryboard(FrameworkElement element)
        {
            // Each call builds a new storyboard from the timelines. The children start together,
            // so their order in the returned sequence does not set their timing.
            var action = new BeginStoryboard();
            action.Storyboard = new Storyboard();
            foreach (var timeline in CreateAnimations(element)) action.Storyboard.Children.Add(timeline);
            return action;
        }

        protected abstract System.Collections.Generic.IEnumerable<System.Windows.Media.Animation.Timeline> CreateAnimations(FrameworkElement element);
    }
}
