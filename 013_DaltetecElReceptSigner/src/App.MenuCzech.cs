/*
 * Menu click handler asking the client initializer to switch language to "cs".
 */
using System.Windows;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private void MenuItemCzech_OnClick(object sender, RoutedEventArgs e)
		{
			clientInitializer.ChangeLanguage("cs");
		}
	}
}
