/*
 * At application exit, runs the base handling, then exits the client initializer.
 */
using System.Windows;

namespace Daltetec.ElRecept.Signer
{

	public partial class App : Application
	{
		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);
			clientInitializer.Exit();
		}
	}
}
