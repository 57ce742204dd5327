/*
 * Menu click handler that shuts the application down, which in turn raises OnExit.
 */
using System.Windows;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private void MenuItemExit_OnClick(object sender, RoutedEventArgs e)
		{
			Shutdown();
		}
	}
}
