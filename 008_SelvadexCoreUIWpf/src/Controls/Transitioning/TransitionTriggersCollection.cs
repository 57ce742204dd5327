/*
 * Observable list of TransitionTrigger objects, with no members beyond the base collection.
 */
using System.Collections.ObjectModel;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning
{
    public class TransitionTriggersCollection : ObservableCollection<TransitionTrigger>
    {
    }
}
