/*
 * Action result that starts a process by name when executed, with the start call wrapped in a
 * CursorScope. The process name is asserted to be neither null nor empty when the result is
 * constructed.
 */
#region Using Directives

using System;
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Controls.Wpf;

#endregion Using Directives

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
	public class ProcessResult : ActionResult
	{
		#region Constructors and Destructors

		[Assert]
		public ProcessResult([AssertNotNullEmpty] String processName)
		{
			ProcessName = processName;
		}

		#endregion Constructors and Destructors

		#region Public Properties

		public String ProcessName { get; set; }

		#endregion Public Properties

		#region Public Methods

		[Log]
		[Assert]
		public override void ExecuteResult(IInputController inputController)
		{
			using (new CursorScope())
			{
				Process.Start(ProcessName);
			}
		}

		#endregion Public Methods
	}
}
