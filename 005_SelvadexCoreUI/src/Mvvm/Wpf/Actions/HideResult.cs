/*
 * Hides a window view as the result of a controller action by calling Hide on the view given at
 * construction instead of closing it; the input controller argument is not used.
 */
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
  public class HideResult : ActionResult
  {
    private readonly IWindowView view;

    [Assert]
    public HideResult(IWindowView view)
    {
      this.view = view;
    }

    public IWindowView View
    {
      [DebuggerStepThrough]
      get { return view; }
    }

    [Log]
    [Assert]
    public override void ExecuteResult(IInputController inputController)
    {
      View.Hide();
    }
  }
}
