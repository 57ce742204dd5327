/*
 * Holds the client initializer that App's startup, exit and menu handlers share.
 */
using System.Windows;
using Daltetec.ElRecept.Signer.Initialization;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private WpfClientInitializer clientInitializer;
	}
}
