/*
 * Offers static Bind overloads that attach view models, commands and entities to ASP.NET Web Forms
 * controls. Most overloads construct a binding object and drop the reference; the object stays
 * alive because its constructor subscribes its own handlers to control or page events. Command
 * overloads also return a handler that the caller wires to the click or command event, so
 * enablement is checked at PreRender while execution happens when that handler fires. GridView
 * command overloads build no binding and only return a filtering handler.
 */
using System;
using Selvadex.Core.UI.Mvvm.Web.Controls;
using Selvadex.Core.UI.Controls.Web;
using System.Web.UI;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Mvvm.Commands;
using System.Windows.Input;
using Selvadex.Core.UI.Mvvm.Web.Actions;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.UI.Mvvm.Web;
using Selvadex.Core.UI.Mvvm.Binding;
using Selvadex.Core.UI.Metadata.Formatting.Web;
using System.Web.UI.WebControls;
using GridView = System.Web.UI.WebControls.GridView;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Binding {
    public class Binding
    {
        /// <summary>
        /// The control each binding subclass works on; subclasses cast it back to the concrete
        /// control type they were built for.
        /// </summary>
        protected readonly Control control;

        protected Binding(Control control) {
            this.control = control;
        }

        /// <summary>
        /// The PageView overload always hooks the page's own PostDataLoad; the Control overload
        /// below does so only when the control already sits on a PageView.
        /// </summary>
        public static void Bind<T>(PageView pageView, DependencyProperty<T> viewProperty, DependencyProperty<T> modelProperty)
        {
            new PropertyBinding<T>(pageView, viewProperty, modelProperty);
        }

        public static void Bind<T>(Control control, DependencyProperty<T> viewProperty, DependencyProperty<T> modelProperty)
        {
            new PropertyBinding<T>(control, viewProperty, modelProperty);
        }

        /// <summary>
        /// (Command)command throws InvalidCastException unless command is a Command, and the result
        /// then uses Command's own conversion to EventHandler. Enablement is checked with a null
        /// parameter, because this binding has neither a parameter nor a resolver.
        /// </summary>
        public static EventHandler Bind(Control control, ICommand command, ControlCommandDisabledMode disableMode = ControlCommandDisabledMode.Disabled) {
            new CommandBinding(control, command) {
                CommandDisabledMode = disableMode
            };
            return (EventHandler)(Command)command;
        }

        public static EventHandler Bind(Control control, ICommand command, object commandParameter, ControlCommandDisabledMode disableMode = ControlCommandDisabledMode.Disabled) {
            new CommandBinding(control, command, commandParameter) {
                CommandDisabledMode = disableMode
            };
            // The same fixed parameter is passed to CanExecute at PreRender and to Execute when
            // the returned handler fires.
            return ((Command)command).GetExecuteHandler(commandParameter);
        }

        /// <summary>
        /// At PreRender the resolver receives the page or control and PreRender's EventArgs, while
        /// the returned handler gives it the real event sender and arguments, so it must cope with
        /// both.
        /// </summary>
        public static EventHandler Bind(Control control, ICommand command, Func<object, EventArgs, object> commandParameterResolver, ControlCommandDisabledMode disableMode = ControlCommandDisabledMode.Disabled) {
            new CommandBinding(control, command, commandParameterResolver) {
                CommandDisabledMode = disableMode
            };
            return ((Command)command).GetExecuteHandler(commandParameterResolver);
        }

        public static EventHandler Bind(Control control, ICommand command, Func<object, EventArgs, object> commandParameterResolver, CommandDisabledHandlerDelegate disabledModeHandler)
        {
            new CommandBinding(control, command, commandParameterResolver) {
                CommandDisabledHandler = disabledModeHandler
            };
            // Unlike the overloads above, this handler calls command.Execute directly, so command
            // need not be a Command.
            return (sender, e) => command.Execute(commandParameterResolver(sender, e));
        }

        public static ImageClickEventHandler Bind(ImageButton control, ICommand command, ControlCommandDisabledMode disableMode = ControlCommandDisabledMode.Disabled)
        {
            new CommandBinding(control, command) {
                CommandDisabledMode = disableMode
            };
            // The click's ImageClickEventArgs becomes the command parameter on execution, while
            // CanExecute at PreRender sees null.
            return (sender, e) => command.Execute(e);
        }

        public static ImageClickEventHandler Bind(ImageButton control, ICommand command, CommandDisabledHandlerDelegate disabledModeHandler)
        {
            new CommandBinding(control, command) {
                CommandDisabledHandler = disabledModeHandler
            };
            return (sender, e) => command.Execute(e);
        }

        public static ImageClickEventHandler Bind(ImageButton control, ICommand command, Func<object, EventArgs, object> commandParameterResolver, ControlCommandDisabledMode disableMode = ControlCommandDisabledMode.Disabled)
        {
            new CommandBinding(control, command, commandParameterResolver) {
                CommandDisabledMode = disableMode
            };
            return (sender, e) => command.Execute(commandParameterResolver(sender, e));
        }

        public static ImageClickEventHandler Bind(ImageButton control, ICommand command, Func<object, EventArgs, object> commandParameterResolver, CommandDisabledHandlerDelegate disabledModeHandler)
        {
            new CommandBinding(control, command, commandParameterResolver) {
                CommandDisabledHandler = disabledModeHandler
            };
            return (sender, e) => command.Execute(commandParameterResolver(sender, e));
        }

        public static void Bind(GridView control, GridViewModel gridViewModel)
        {
            new GridViewCommandsBinding(control, gridViewModel);
        }

        public static void Bind(GridView control, TableUIMetadata tableMetadata, bool autoBind = true)
        {
            new GridViewCommandsBinding(control, tableMetadata, autoBind);
        }

        /// <summary>
        /// Grid commands create no binding object. A null commandName runs the command for every
        /// row command; otherwise only an exact, case-sensitive match runs it. For example, "Edit"
        /// is ignored when commandName is "Delete".
        /// </summary>
        public static GridViewCommandEventHandler Bind(GridView control, ICommand command, string commandName = null)
        {
            return (sender, e) => {
                if (commandName == null || e.CommandName == commandName) {
                    command.Execute(e);
                }
            };
        }

        public static GridViewCommandEventHandler Bind(GridView control, ICommand command, object commandParameter, string commandName = null)
        {
            return (sender, e) => {
                if (commandName == null || e.CommandName == commandName) {
                    // The fixed parameter replaces the GridViewCommandEventArgs as the command
                    // argument.
                    command.Execute(commandParameter);
                }
            };
        }

        public static GridViewCommandEventHandler Bind(GridView control, ICommand command, Func<GridViewCommandEventArgs, object> commandParameterResolver, string commandName = null)
        {
            return (sender, e) => {
                if (commandName == null || e.CommandName == commandName) {
                    command.Execute(commandParameterResolver(e));
                }
            };
        }

        /// <summary>
        /// MenuItemCommandBinding listens to the menu's MenuItemClick itself, so no handler is
        /// returned.
        /// </summary>
        public static void Bind(MenuItem menuItem, Menu menu, ICommand command)
        {
            new MenuItemCommandBinding(menuItem, menu, command);
        }

        public static void Bind(MenuItem menuItem, Menu menu, ICommand command, object commandParameter)
        {
            new MenuItemCommandBinding(menuItem, menu, command, commandParameter);
        }

        /// <summary>
        /// The entity is assigned once at bind time; the provider overload below re-reads it at
        /// Load and, optionally, again at PreRender.
        /// </summary>
        public static void Bind(EntityPanel control, EntityUIMetadata entityUIMetadata, object entity = null)
        {
            new EntityPanelBinding(control, entityUIMetadata, entity);
        }

        public static void Bind(EntityPanel control, EntityUIMetadata entityUIMetadata, Func<object> entityProvider, bool rebindOnPreRender = false)
        {
            new EntityPanelBinding(control, entityUIMetadata, entityProvider, rebindOnPreRender);
        }
    }
}
