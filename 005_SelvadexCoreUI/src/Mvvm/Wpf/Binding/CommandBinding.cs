/*
 * Connects a routed event on an element to a command. When the event fires, the command runs with
 * either the event arguments or, once it has been set, CommandParameter. A delegate of the event's
 * own handler type is built at run time and forwards to HandleEvent. HandleEvent filters by source
 * and gesture before calling CanExecute and Execute. BindCommand does nothing until Element is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Input;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Mvvm.Binding;

namespace Selvadex.Core.UI.Mvvm.Wpf.Binding
{
  public class CommandBinding : InputBinding
  {
    private Delegate eventHandler;

    private bool commandParameterSpecified;

    static CommandBinding()
    {
      // The change callback records that CommandParameter was set, after which GetCommandParameter
      // returns it instead of the event arguments.
      CommandParameterProperty.OverrideMetadata(
        typeof(CommandBinding),
        new FrameworkPropertyMetadata(
          new PropertyChangedCallback(
            (s, e) => ((CommandBinding)s).OnCommandParameterChanged(e))
          )
        );
    }

    public DependencyObject Element { get; protected internal set; }

    public RoutedEvent RoutedEvent { get; set; }

    public Delegate EventHandler
    {
      get
      {
        // The delegate is built once and cached, so bind and unbind use the same delegate
        // instance.
        if (eventHandler == null && RoutedEvent != null)
          eventHandler = CreateDelegate(RoutedEvent.HandlerType);

        return eventHandler;
      }
    }

    public virtual void BindCommand()
    {
      if (RoutedEvent == null || EventHandler == null)
        throw new BindingException("CommandBinding not created properly, RoutedEvent not specified or event handler cannot be created.");

      if (Element != null)
      {
        var element = (UIElement)Element;
        // Removing first keeps repeated calls, such as those from OnPropertyChanged, from
        // attaching the handler twice.
        element.RemoveHandler(RoutedEvent, EventHandler);
        element.AddHandler(RoutedEvent, EventHandler);
      }
    }

    public virtual void UnbindCommand()
    {
      if (RoutedEvent == null || EventHandler == null)
        throw new BindingException("CommandBinding not created properly, RoutedEvent not specified or event handler cannot be created.");

      if (Element != null)
      {
        ((UIElement)Element).RemoveHandler(RoutedEvent, EventHandler);
      }
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      // Any property change, such as Command or Gesture, rebinds once RoutedEvent is known.
      if (RoutedEvent != null)
        BindCommand();
    }

    /// <summary>
    /// Emits a method taking (CommandBinding, sender, args) and closes it over this binding, so the
    /// delegate has the event's handler type but calls HandleEvent. Only two event arguments are
    /// loaded, so the handler type must take exactly two. For MouseButtonEventHandler the signature
    /// is (CommandBinding, object, MouseButtonEventArgs).
    /// </summary>
    protected Delegate CreateDelegate(Type eventHandlerType)
    {
      var invoke = eventHandlerType.GetMethod("Invoke");
      var csig = new List<Type> { typeof(CommandBinding) };
      csig.AddRange(invoke.GetParameters().Select(p => p.ParameterType));
      var dm = new DynamicMethod(
        "HandleEvent",
        null,
        csig.ToArray(),
        typeof(CommandBinding),
        true);

      var ilgen = dm.GetILGenerator();

      ilgen.Emit(OpCodes.Ldarg_0);
      ilgen.Emit(OpCodes.Ldarg_1);
      ilgen.Emit(OpCodes.Ldarg_2);
      // Callvirt reaches overrides of HandleEvent, and skipping visibility checks lets the dynamic
      // method call this protected method.
      ilgen.EmitCall(
        OpCodes.Callvirt,
        typeof(CommandBinding).GetMethod(
          "HandleEvent",
          System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
        null);
      ilgen.Emit(OpCodes.Ret);

      return dm.CreateDelegate(eventHandlerType, this);
    }

    protected virtual void HandleEvent(object sender, object eventArgs)
    {
      if (!IsEventHandlerEnabled(sender, eventArgs))
        return;

      var commandParameter = GetCommandParameter(sender, eventArgs);
      if (Command != null && Command.CanExecute(commandParameter))
        Command.Execute(commandParameter);
    }

    protected virtual object GetCommandParameter(object sender, object eventArgs)
    {
      if (!commandParameterSpecified)
        return eventArgs;

      return CommandParameter;
    }

    protected virtual bool IsEventHandlerEnabled(object sender, object eventArgs)
    {
      var args = eventArgs as RoutedEventArgs;
      // Events bubbling up from a child are ignored; only events raised on the element itself
      // pass.
      if (args != null && args.OriginalSource != sender)
        return false;

      if (Gesture == null || !(eventArgs is InputEventArgs))
        return true;
      return Gesture.Matches(CommandTarget, (InputEventArgs)eventArgs);
    }

    protected virtual void OnCommandParameterChanged(DependencyPropertyChangedEventArgs e)
    {
      commandParameterSpecified = true;
    }
  }
}
