/*
 * Binds a command to events raised by the item containers of an ItemsControl rather than by the
 * control itself. The handler is attached through an EventSetter in ItemContainerStyle, so every
 * generated container carries it. The command parameter defaults to the container's DataContext,
 * which is the item the container shows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selvadex.Core.UI.Mvvm.Binding;

namespace Selvadex.Core.UI.Mvvm.Wpf.Binding
{
  public class ListItemCommandBinding : CommandBinding
  {
    private EventSetter eventSetter;

    /// <summary>
    /// Overridden only to attach InputGestureConverter, so XAML strings for key or mouse gestures
    /// convert to a Gesture.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(InputGestureConverter))]
    public override InputGesture Gesture
    {
      get { return base.Gesture; }
      set { base.Gesture = value; }
    }

    public string GestureText
    {
      get { return Gesture.ToString(); }
      set { Gesture = (InputGesture)new InputGestureConverter().ConvertFrom(value); }
    }

    public override void BindCommand()
    {
      if (Element == null)
        return;

      if (!(Element is ItemsControl))
        throw new BindingException(
          string.Format(
            "{0} may be used only with ItemsControl elements.",
            GetType().FullName));

      if (RoutedEvent == null || EventHandler == null)
        throw new BindingException("CommandBinding not created properly, RoutedEvent, Command not specified or event handler cannot be created.");

      var itemsControl = (ItemsControl)Element;

      // A style already in use is sealed and cannot take setters. It is replaced by a new style
      // with the same target type that is based on the sealed one.
      var style = itemsControl.ItemContainerStyle;
      if (itemsControl.ItemContainerStyle == null)
        itemsControl.ItemContainerStyle = style = new Style();
      else if (itemsControl.ItemContainerStyle.IsSealed)
        itemsControl.ItemContainerStyle = style = new Style(
          itemsControl.ItemContainerStyle.TargetType,
          itemsControl.ItemContainerStyle);

      // The setter from an earlier call is removed first so that rebinding does not add a
      // duplicate. On first binding eventSetter is null and IndexOf returns -1.
      int eventSetterIndex = style.Setters.IndexOf(eventSetter);

      if ((eventSetterIndex >= 0) && (!style.Setters.IsSealed))
        style.Setters.RemoveAt(eventSetterIndex);

      if (!style.Setters.IsSealed)
        style.Setters.Add(
          eventSetter = new EventSetter(RoutedEvent, EventHandler));
    }

    public override void UnbindCommand()
    {
      if (Element == null)
        return;

      if (!(Element is ItemsControl))
        throw new BindingException(
          string.Format(
            "{0} may be used only with ItemsControl elements.",
            GetType().FullName));

      if (RoutedEvent == null || EventHandler == null)
        throw new BindingException("CommandBinding not created properly, RoutedEvent not specified or event handler cannot be created.");

      var itemsControl = (ItemsControl)Element;

      if (itemsControl.ItemContainerStyle != null)
      {
        int eventSetterIndex = itemsControl.ItemContainerStyle.Setters.IndexOf(eventSetter);

        if ((eventSetterIndex >= 0) && (!itemsControl.ItemContainerStyle.Setters.IsSealed))
          itemsControl.ItemContainerStyle.Setters.RemoveAt(eventSetterIndex);
      }
    }

    /// <summary>
    /// Unlike the base, this accepts events from elements inside a container, since the handler's
    /// sender is the container rather than the clicked child.
    /// </summary>
    protected override bool IsEventHandlerEnabled(object sender, object eventArgs)
    {
      if (Gesture == null || !(eventArgs is InputEventArgs))
        return true;
      return Gesture.Matches(CommandTarget, (InputEventArgs)eventArgs);
    }

    protected override object GetCommandParameter(object sender, object eventArgs)
    {
      // With no CommandParameter, the container's DataContext, i.e. the list item, becomes the
      // parameter.
      if (CommandParameter == null && sender is FrameworkElement)
        return ((FrameworkElement)sender).DataContext;
      return base.GetCommandParameter(sender, eventArgs);
    }
  }
}
