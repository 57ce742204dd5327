/*
 * Action result that ends the WPF application by calling Shutdown on the current Application when
 * executed.
 */
using System.Windows;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
	public class ExitResult : ActionResult
	{
		#region Public Methods

		[Assert]
		[Log]
		public override void ExecuteResult(IInputController inputController)
		{
			Application.Current.Shutdown();
		}

		#endregion Public Methods
	}
}
