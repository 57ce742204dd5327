/*
 * Subclasses the WPF AdornerDecorator without changing behaviour, because both overrides only call
 * the base implementation.
 */
using System; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Controls.Primitives; 
using System.Windows.Documents; 

namespace Selvadex.Core.UI.Controls.Wpf
{
	public class AdornerDecorator : System.Windows.Documents.AdornerDecorator
	{
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}
	}
}
