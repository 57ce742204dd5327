/*
 * A container that disables or hides its descendants when IsGranted is false. Each request first
 * re-enables matching controls on Load, then, if access is denied, disables them on the page's
 * PreRenderComplete. ChildrenMode and ChildrenFilter choose which controls are affected, and
 * ControlDisabledMode chooses between clearing Enabled and clearing Visible. Recursion stops at
 * nested SecuredPanels, leaving their subtrees to their own settings.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.UI.Mvvm.Binding;

namespace Selvadex.Core.UI.Controls.Web
{
    [PersistChildren(true)]
    [ParseChildren(false)]
    public class SecuredPanel : WebControl
    {
        public SecuredPanel()
        {
            // IsGranted is a plain property outside ViewState, so it resets to true on every
            // request unless set again.
            IsGranted = true;
        }

        public bool IsGranted { get; set; }

        public SecuredPanelChildrenMode ChildrenMode
        {
            get { return (SecuredPanelChildrenMode)(ViewState["ChildrenMode"] ?? SecuredPanelChildrenMode.All ); }
            set { ViewState["ChildrenMode"] = value; }
        }

        public Func<Control,bool> ChildrenFilter { get; set; }

        public ControlCommandDisabledMode ControlDisabledMode
        {
            get { return (ControlCommandDisabledMode) (ViewState["ControlDisabledMode"] ?? ControlCommandDisabledMode.Disabled); }
            set { ViewState["ControlDisabledMode"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // PreRenderComplete fires after every control's PreRender, so the denial overrides
            // Enabled or Visible values set during PreRender.
            Page.PreRenderComplete += Page_PreRenderComplete;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Resets controls first because Enabled and Visible may still be false in view state
            // from an earlier denied request.
            EnableControl(this);
        }

        protected void Page_PreRenderComplete(object sender, EventArgs e)
        {
            if (!IsGranted)
                DisableControl(this);
        }

        protected void EnableControl(Control c)
        {
            if (MatchChild(c))
            {
                // In Disabled mode only WebControls change, since plain Controls have no Enabled
                // property; Hidden mode toggles Visible on any control.
                if (ControlDisabledMode == ControlCommandDisabledMode.Disabled && c is WebControl)
                    ((WebControl) c).Enabled = true;
                else if (ControlDisabledMode == ControlCommandDisabledMode.Hidden)
                    c.Visible = true;
            }
            // A nested SecuredPanel is itself toggled if it matches, but its children are not
            // visited.
            if (!(c is SecuredPanel) || c == this)
                foreach (Control child in c.Controls)
                    EnableControl(child);
        }

        protected void DisableControl(Control c)
        {
            if (MatchChild(c))
            {
                if (ControlDisabledMode == ControlCommandDisabledMode.Disabled && c is WebControl)
                    ((WebControl) c).Enabled = false;
                else if (ControlDisabledMode == ControlCommandDisabledMode.Hidden)
                    c.Visible = false;
            }
            if (!(c is SecuredPanel) || c == this)
                foreach (Control child in c.Controls)
                    DisableControl(child);
        }

        protected bool MatchChild(Control c)
        {
            // The panel itself is passed here too, so in All mode it is also disabled or hidden;
            // otherwise only IPostBackEventHandler controls match, and a filter can narrow either
            // set.
            return (ChildrenMode == SecuredPanelChildrenMode.All || c is IPostBackEventHandler) && (ChildrenFilter == null || ChildrenFilter(c));
        }
    }
}
