/*
 * Observable list of effects for TransitionTrigger's OpeningEffects and ClosingEffects.
 */
using System.Collections.ObjectModel;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public class TransitionEffectsCollection : ObservableCollection<TransitionEffect>
    {
    }
}
