/*
 * Closes a window view as the result of a controller action, optionally handing back a dialog
 * result. Views implementing INonStandardDialogView receive the result through their own Close
 * method. Other views are closed directly, and when such a view is a WPF Window the result is
 * first set on it.
 */
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
  public class CloseResult : ActionResult
  {
    private readonly IWindowView view;
    private readonly bool? dialogResult;

    [Assert]
    public CloseResult(IWindowView view)
    {
      this.view = view;
    }

    [Assert]
    public CloseResult(IWindowView view, [NoAssert]bool? dialogResult)
    {
      this.view = view;
      this.dialogResult = dialogResult;
    }

    public IWindowView View
    {
      [DebuggerStepThrough]
      get { return view; }
    }
    public bool? DialogResult
    {
      [DebuggerStepThrough]
      get { return dialogResult; }
    }

    [Log]
    [Assert]
    public override void ExecuteResult(IInputController inputController)
    {
      var nonStandardDialogView = View as INonStandardDialogView;
      if (nonStandardDialogView != null)
        nonStandardDialogView.Close(DialogResult);
      else
      {
        // A null result is not written, so the window keeps whatever DialogResult it already had.
        if (View is System.Windows.Window)
          if (DialogResult != null)
            ((System.Windows.Window)View).DialogResult = DialogResult;
        View.Close();
      }
    }
  }
}
