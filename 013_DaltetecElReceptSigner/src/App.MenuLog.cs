/*
 * Menu click handler that starts a process on the local log path that WpfClientInitializerBase
 * returns.
 */
using System.Windows;
using Daltetec.ElRecept.Business.Signer;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private void MenuItemLog_OnClick(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start(WpfClientInitializerBase.GetLocalLogPath());
		}
	}
}
