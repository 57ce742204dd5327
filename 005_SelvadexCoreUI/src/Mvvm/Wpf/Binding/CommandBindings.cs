/*
 * Keeps a per-element collection of CommandBinding objects in an attached property. Each binding
 * is bound as it enters the collection and unbound as it leaves. GetBindings creates and stores an
 * empty collection on first access, so callers never receive null.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Binding;

namespace Selvadex.Core.UI.Mvvm.Wpf.Binding
{
  public class CommandBindings : FreezableCollection<CommandBinding>
  {
    public static readonly DependencyProperty BindingsProperty;

    private readonly DependencyObject sourceElement;
    [Assert]
    protected CommandBindings(DependencyObject sourceElement)
    {
      this.sourceElement = sourceElement;
      ((INotifyCollectionChanged)this).CollectionChanged +=
        CommandBindings_CollectionChanged;
    }

    public static CommandBindings GetBindings(DependencyObject source)
    {
      var result = (CommandBindings)source.GetValue(BindingsProperty);
      if (result == null)
        SetBindings(source, result = new CommandBindings(source));

      return result;
    }

    public static void SetBindings(DependencyObject source, CommandBindings value)
    {
      source.SetValue(BindingsProperty, value);
    }

    private void CommandBindings_CollectionChanged(
      object sender,
      NotifyCollectionChangedEventArgs e)
    {
      if (e.NewItems != null)
      {
        foreach (CommandBinding binding in e.NewItems)
        {
          // Element is set before BindCommand because binding does nothing without it. A binding
          // whose Command is still null is bound later, when that property changes.
          binding.Element = sourceElement;
          if (binding.Command != null)
            binding.BindCommand();
        }
      }
      // Removed bindings detach their handler from the element they were bound to.
      if (e.OldItems != null)
        foreach (CommandBinding binding in e.OldItems)
          binding.UnbindCommand();
    }

    static CommandBindings()
    {
      // The property is registered as attached so that any DependencyObject can carry the
      // collection.
      BindingsProperty =
        DependencyProperty.RegisterAttached(
          "BindingsInternal",
          typeof(CommandBindings),
          typeof(CommandBindings));
    }
  }
}
