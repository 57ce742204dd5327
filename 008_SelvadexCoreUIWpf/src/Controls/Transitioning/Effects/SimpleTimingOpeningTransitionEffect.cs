/*
 * Base for opening effects: the storyboard built from the subclass's animations goes into the data
 * trigger's enter actions, so it plays when the value matches.
 */
using System.Windows;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public abstract class SimpleTimingOpeningTransitionEffect : SimpleTimingTransitionEffect
    {
        protected SimpleTimingOpeningTransitionEffect()
        {
        }

        protected SimpleTimingOpeningTransitionEffect(Duration duration) : base(duration)
        {
        }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            dataTrigger.EnterActions.Add(CreateStoryboard(element));
        }
    }
}
