/*
 * Keeps a control's enabled or visible state in step with a command's CanExecute. Each constructor
 * stores the command and its parameter source, then subscribes control_PreRender to a PreRender
 * event, so the state is computed once per request late in the page life cycle. Subclasses
 * override control_PreRender to apply the result to something other than the control.
 */
using System;
using System.Web.UI;
using Selvadex.Core.UI.Mvvm.Commands;
using System.Windows.Input;
using Selvadex.Core.UI.Mvvm.Binding;
using Selvadex.Core.UI.Mvvm.Web.Controls;
using Selvadex.Core.UI.Mvvm.Web;
using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Mvvm.Web.Binding {
    public class CommandBinding : Binding
    {
        protected readonly ICommand command;
        protected readonly object commandParameter;
        protected readonly Func<object, EventArgs, object> commandParameterResolver;

        protected internal CommandBinding(Control control, ICommand command) : base(control) {
            this.command = command;
            // A control not yet added to a page tree has no Page, so its own PreRender is used
            // instead.
            if (control.Page == null) { // anonymous control, attaching executes during PreRender
                control.PreRender += control_PreRender;
            } else {
                control.Page.PreRender += control_PreRender; // executing during Page.PreRender to get enabled controls
            }
        }

        protected internal CommandBinding(Control control, ICommand command, object commandParameter) : base(control) {
            this.command = command;
            this.commandParameter = commandParameter;
            if (control.Page == null) { // anonymous control, attaching executes during PreRender
                control.PreRender += control_PreRender;
            } else {
                control.Page.PreRender += control_PreRender; // executing during Page.PreRender to get enabled controls
            }
        }

        protected internal CommandBinding(Control control, ICommand command, Func<object, EventArgs, object> commandParameterResolver) : base(control) {
            this.command = command;
            this.commandParameterResolver = commandParameterResolver;
            if (control.Page == null) { // anonymous control, attaching executes during PreRender
                control.PreRender += control_PreRender;
            } else {
                control.Page.PreRender += control_PreRender; // executing during Page.PreRender to get enabled controls
            }
        }

        /// <summary>
        /// Ignored whenever CommandDisabledHandler is set.
        /// </summary>
        public ControlCommandDisabledMode CommandDisabledMode { get; set; }

        public CommandDisabledHandlerDelegate CommandDisabledHandler { get; set; }

        protected virtual void control_PreRender(object sender, EventArgs e)
        {
            // A resolver takes precedence over the fixed parameter. It is called with the
            // PreRender sender, which is the page or the control, and with PreRender's EventArgs.
            object parameter = commandParameterResolver == null ? commandParameter : commandParameterResolver(sender, e);
            if (CommandDisabledHandler != null) {
                CommandDisabledHandler(control, command.CanExecute(parameter), parameter);
            } else {
                bool canExecute = command.CanExecute(parameter);
                // Only a WebControl has Enabled, so in Disabled mode a plain Control such as a
                // LiteralControl is hidden instead, and any other mode always hides. For example,
                // when CanExecute is false, a Button in Disabled mode stays visible but disabled.
                if (CommandDisabledMode == ControlCommandDisabledMode.Disabled && control is WebControl) {
                    ((WebControl)control).Enabled = canExecute;
                } else {
                    control.Visible = canExecute;
                }
            }
        }
    }
}
