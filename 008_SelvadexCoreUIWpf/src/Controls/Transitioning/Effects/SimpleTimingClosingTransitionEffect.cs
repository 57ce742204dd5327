/*
 * Base for closing effects: the storyboard built from the subclass's animations goes into the data
 * trigger's exit actions. Subclasses do their own setup before calling this.
 */
using System.Windows;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public abstract class SimpleTimingClosingTransitionEffect : SimpleTimingTransitionEffect
    {
        protected SimpleTimingClosingTransitionEffect()
        {
        }

        protected SimpleTimingClosingTransitionEffect(Duration duration)
            : base(duration)
        {
        }

        public override void SetupDataTrigger(TransitionTrigger transitionTrigger, DataTrigger dataTrigger, FrameworkElement element)
        {
            dataTrigger.ExitActions.Add(CreateStoryboard(element));
        }
    }
}
