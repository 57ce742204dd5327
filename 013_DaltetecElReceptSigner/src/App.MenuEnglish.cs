/*
 * Menu click handler asking the client initializer to switch language to the "en-US" culture.
 */
using System.Windows;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private void MenuItemEnglish_OnClick(object sender, RoutedEventArgs e)
		{
			clientInitializer.ChangeLanguage("en-US");
		}
	}
}
